/*
 * Stores an EventHandler as a weak reference to its target plus its method, so holding it does not
 * keep the subscriber alive. Invoke calls the method by reflection with the sender and
 * EventArgs.Empty, and does nothing once the target has been collected.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace GALVENO.UI.Core
{
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
	public class WeakEventHandler
	{
		private readonly MethodInfo _method;
		private readonly WeakReference _reference;

		internal object Target => _reference.Target;

		/// <summary>
		/// The subscribed method.
		/// </summary>
		internal MethodInfo Method => _method;

		public WeakEventHandler(EventHandler handler)
		{
			_reference = new WeakReference(handler.Target);
			_method = handler.Method;
		}

		public void Invoke(object sender)
		{
			var target = _reference.Target;
			if (target == null)
            {
                return;
            }
            _method.Invoke(target, new[] { sender, EventArgs.Empty });
        }
	}
}
