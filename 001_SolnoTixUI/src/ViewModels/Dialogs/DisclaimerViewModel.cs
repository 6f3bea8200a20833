/*
 * Base for agreement dialogs. Derived classes supply the agreement text, the key for the check-box
 * caption, and the action taken when the user opts out of seeing the dialog again. The title and
 * button captions come from fixed localization keys, and the button captions are virtual so they
 * can be replaced.
 */
using GALVENO.UI.ViewModels.Dialogs;
using IxneDor.Interfaces.Localization;
using Prism.Events;

namespace SolnoTix.UI.ViewModels.Dialogs
{
	public abstract class DisclaimerViewModel : DialogViewModel
	{
		#region Constants

		private const string DialogTitleKey = "IndicatorOrder_DisclaimerDialog_Title";

		internal const string AgreeKey = "IndicatorOrder_DisclaimerDialog_AgreeText";
		internal const string DisagreeKey = "IndicatorOrder_DisclaimerDialog_DontAgreeText";
		#endregion

		#region Fields

		private bool _dontShowNextTime;
		#endregion

		#region Properties

		public abstract string AgreementText { get; }

		protected abstract string CheckTextKey { get; }

		public bool DontShowNextTime
		{
			get { return _dontShowNextTime; }
			set { Set(ref _dontShowNextTime, value); }
		}

		public string CheckText => GetString(CheckTextKey);

		public virtual string AgreeButtonText => GetString(AgreeKey);

		public virtual string DontAgreeButtonText => GetString(DisagreeKey);

		protected override string KeyTitle => DialogTitleKey;
		#endregion

		#region Init

		protected DisclaimerViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator)
			: base(localizationRegistry, eventAggregator)
		{
			// Every derived dialog gets this fixed 640 by 350 size unless it sets its own.
			DialogWidth = 640;
			DialogHeight = 350;
		}
		#endregion

		protected override void OnSubmit()
		{
			// The check box takes effect only on submit, so closing the dialog any other way
			// ignores it.
			if (DontShowNextTime)
				OnDontShowNextTime();

			base.OnSubmit();
		}
		protected abstract void OnDontShowNextTime();
	}
}
