/*
 * Disclaimer dialog for trading systems. It supplies its own localization keys to the
 * DisclaimerViewModel base and fills the agreement text with the branded application's title. When
 * the user opts out, it clears IsTradingSystemDisclaimerRequired in the global settings.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.Services.Interfaces;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.Views.Docking;
using SolnoTix.UI.ViewModels.Dialogs;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    public class TradingSystemDisclaimerViewModel : DisclaimerViewModel
    {
        internal const string AgreementKeyValue = "TradingSystems_DisclaimerDialog_AgreementText";
        internal const string CheckTextKeyValue = "TradingSystems_DisclaimerDialog_CheckText";
        private readonly IPropertyRegistry _propertyRegistry;
        private readonly IBrandedApplication _application;

        public TradingSystemDisclaimerViewModel(ILocalizationRegistry localizationRegistry, IPropertyRegistry propertyRegistry, IEventAggregator eventAggregator, IBrandedApplication application)
            : base(localizationRegistry, eventAggregator)
        {
            _propertyRegistry = propertyRegistry;
            _application = application;
        }

        public override string AgreementText
        {
            // The title comes from the injected branded application's configuration and is passed
            // as a format argument to the localized text.
            get { return GetString(AgreementKeyValue, _application.Configuration.Title); }
        }

        protected override string CheckTextKey
        {
            get { return CheckTextKeyValue; }
        }

        protected override void OnDontShowNextTime()
        {
            // Opting out is recorded as false on the global flag; this override is the base
            // class's hook for that choice.
            _propertyRegistry.Properties.GlobalSettings.IsTradingSystemDisclaimerRequired = false;
        }
    }
}
