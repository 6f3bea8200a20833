/*
 * Gives a dockable view model a typed state object that callers read and replace through
 * IStatefulAware, keyed by view type plus id. State starts as a new TState.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Panels;
using Prism.Events;

namespace GALVENO.UI.Docking
{
	public class SavedState { }
	public class EmptyState { }

	public class StatefulViewModel<TState> : DockableViewModel, IStatefulAware where TState : class, new()
	{
		TState _state = new TState();
		protected TState State
		{
			get
			{
				return _state;
			}
			private set
			{
				// Assigning the same reference changes nothing and skips OnStateChanged.
				if (_state == value)
				{
					return;
				}
				_state = value;
				OnStateChanged();
			}
		}

		string IStatefulAware.Key => Key;
		/// <summary>
		/// ViewType and Id are joined with no separator.
		/// </summary>
		protected string Key => $"{ViewType}{Id}";

		void IStatefulAware.RestoreState(object state)
		{
			RestoreState(state);
		}
		protected void RestoreState(object state)
		{
			// A null or wrongly typed state is ignored, and the current state is kept.
			var savedState = state as TState;
			if (savedState != null)
			{
				State = savedState;
			}
		}

		object IStatefulAware.GetCurrentState(GetStateAction action)
		{
			return GetCurrentState(action);
		}

		protected StatefulViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator = null)
			: base(localizationRegistry, eventAggregator, null)
		{
		}

		protected virtual void OnStateChanged() { }
		public virtual TState GetCurrentState(GetStateAction action)
		{
			// The base returns the live state object for every action.
			return State;
		}

	}
}
