using System.Diagnostics.CodeAnalysis;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Commands;
using Prism.Events;

namespace GALVENO.UI.ViewModels.Dialogs
{
	/// <summary>
	/// Represents a view model for a dialog view
	/// </summary>
	public class DialogViewModel : DialogViewModelBase<DelegateCommandEx>
	{
		#region Ctor

		/// <summary>
		/// Both services may be null; a null event aggregator means OnClosing publishes nothing.
		/// </summary>
		protected DialogViewModel()
			:this(null, null)
		{}

		protected DialogViewModel(ILocalizationRegistry localizationRegistry) : 
			this(localizationRegistry, null)
		{
		}

		public DialogViewModel(
			ILocalizationRegistry localizationRegistry,
			IEventAggregator eventAggregator) :
			base(localizationRegistry, eventAggregator)
		{
			// Built here, so every derived dialog has a non-null SubmitCommand gated by CanSubmit.
			SubmitCommand = new DelegateCommandEx(OnSubmit, CanSubmit);
		}
		#endregion

		#region Protected Methods

		/// <summary>
		/// On submit event handler which closes view with true <see cref="WindowBase.DialogResult"/>
		/// </summary>
		protected virtual void OnSubmit()
		{
			DialogResult = true;
		}

		protected virtual bool CanSubmit()
		{
			return true;
		}
		#endregion
	}
}
