/*
 * Disclaimer dialog for indicator orders. It supplies its own localization keys to the
 * DisclaimerViewModel base and fills the agreement text with the configured application title.
 * When the user opts out, it clears IsIndicatorDisclaimer in the global settings.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.Services;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.Views.Docking;
using SolnoTix.UI.ViewModels.Dialogs;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    public class IndicatorOrderDisclaimerViewModel : DisclaimerViewModel
    {
        internal const string AgreementKeyValue = "IndicatorOrder_DisclaimerDialog_AgreementText";
        internal const string CheckTextKeyValue = "IndicatorOrder_DisclaimerDialog_CheckText";
        private readonly IPropertyRegistry _propertyRegistry;

        public IndicatorOrderDisclaimerViewModel(ILocalizationRegistry localizationRegistry, IPropertyRegistry propertyRegistry, IEventAggregator eventAggregator)
            : base(localizationRegistry, eventAggregator)
        {
            _propertyRegistry = propertyRegistry;
        }

        public override string AgreementText
        {
            // The title from Config.Default is passed as a format argument into the localized
            // agreement string.
            get { return GetString(AgreementKeyValue, Config.Default.Title); }
        }

        protected override string CheckTextKey
        {
            get { return CheckTextKeyValue; }
        }

        protected override void OnDontShowNextTime()
        {
            // Opting out is recorded by setting the global flag to false; this override is the
            // base class's hook for that choice.
            _propertyRegistry.Properties.GlobalSettings.IsIndicatorDisclaimer = false;
        }
    }
}
