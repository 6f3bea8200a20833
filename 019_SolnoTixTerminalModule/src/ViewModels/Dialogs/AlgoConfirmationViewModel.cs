/*
 * Backs a yes/no dialog that lists the trading systems and indicator orders affected before a
 * session change. CanChangeSession creates it and calls Init from the dialog's setup callback.
 * Init copies both lists from the event args and stores a localization key prefix. The title and
 * OK-button text are looked up under that prefix. OkCommand closes the dialog with DialogResult
 * true.
 */
namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.Interfaces;
    using GALVENO.UI.ViewModels.Dialogs;
    using SolnoTix.TerminalModule.Business.Services.SessionManagement;
    using GALVENO.UI.Commands;

    public class AlgoConfirmationViewModel : DialogViewModel
    {
        /// <summary>
        /// Prefix set by Init, which CanChangeSession passes as the runtime type name of the
        /// session event. Before Init it is null, so null + "_Title" gives just "_Title".
        /// </summary>
        private string _localizationKey;

        /// <summary>
        /// True only when Init received a non-empty list, so the view can hide the trading-systems
        /// section otherwise.
        /// </summary>
        public bool IsTradingSystemsVisible
        {
            get { return !string.IsNullOrEmpty(TradingSystemsList); }
        }

        /// <summary>
        /// Setters raise no change notification, so the value must be set by Init before the view
        /// binds.
        /// </summary>
        public string TradingSystemsList { get; private set; }

        public bool IsIndicatorOrdersVisible
        {
            get { return !string.IsNullOrEmpty(IndicatorOrdersList); }
        }

        public string IndicatorOrdersList { get; private set; }

        protected override string KeyTitle
        {
            get { return _localizationKey + "_Title"; }
        }

        public string OkText
        {
            get { return GetString(_localizationKey + "_AgreeButton"); }
        }

        public IDelegateCommand OkCommand { get; private set; }

        public AlgoConfirmationViewModel(ILocalizationRegistry localizationRegistry) : base(localizationRegistry)
        {
            OkCommand = new DelegateCommandEx(() =>
            {
                DialogResult = true;
            });
        }

        public void Init(BeforeSessionChangingEventArgs args, string localizationKey)
        {
            _localizationKey = localizationKey;

            IndicatorOrdersList = args.GetIndicatorOrdersList();
            TradingSystemsList = args.GetTradingSystemsList();
        }
    }
}
