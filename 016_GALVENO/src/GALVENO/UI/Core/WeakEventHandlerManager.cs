using System;
using System.Collections.Generic;

namespace GALVENO.UI.Core
{
	/// <summary>
	/// Keeps event subscribers in a list of <see cref="WeakEventHandler"/>, so a subscriber that never
	/// unsubscribes can still be collected; entries of collected subscribers are dropped on the way.
	/// </summary>
	public static class WeakEventHandlerManager
	{
		/// <summary>
		/// Adds the handler, creating the list with the given capacity on first use.
		/// </summary>
		public static void AddWeakReferenceHandler(ref List<WeakEventHandler> handlers, EventHandler handler, int defaultListSize)
		{
			if (handlers == null)
			{
				handlers = defaultListSize > 0 ? new List<WeakEventHandler>(defaultListSize) : new List<WeakEventHandler>();
			}

			handlers.Add(new WeakEventHandler(handler));
		}

		/// <summary>
		/// Removes the first entry of the same target and method, and every entry whose subscriber
		/// is gone.
		/// </summary>
		public static void RemoveWeakReferenceHandler(List<WeakEventHandler> handlers, EventHandler handler)
		{
			if (handlers == null)
			{
				return;
			}

			var index = handlers.FindIndex(e => ReferenceEquals(e.Target, handler.Target) && e.Method == handler.Method);
			if (index >= 0)
			{
				handlers.RemoveAt(index);
			}

			handlers.RemoveAll(e => e.Target == null);
		}

		/// <summary>
		/// Calls every live handler with the sender; entries of collected subscribers are dropped.
		/// </summary>
		public static void CallWeakReferenceHandlers(object sender, List<WeakEventHandler> handlers)
		{
			if (handlers == null)
			{
				return;
			}

			handlers.RemoveAll(e => e.Target == null);
			foreach (var handler in handlers.ToArray())
			{
				handler.Invoke(sender);
			}
		}
	}
}
