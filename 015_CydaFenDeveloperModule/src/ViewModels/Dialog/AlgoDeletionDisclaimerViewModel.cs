/*
 * Drives the confirmation dialog shown before an algo is deleted. It gives the DisclaimerViewModel
 * base its title and checkbox keys, its agreement and button texts, and a fixed size. When the
 * user opts out of future prompts, it turns off IsAlgoDeletionDisclaimer in the global settings.
 */
using IxneDor.Interfaces.Localization;
using CydaFen.DeveloperModule.Business.PropertyRegistry;
using SolnoTix.UI.ViewModels.Dialogs;
using Prism.Events;

namespace CydaFen.DeveloperModule.ViewModels.Dialog
{
    public class AlgoDeletionDisclaimerViewModel : DisclaimerViewModel
    {
        #region Fields
        private readonly IPropertyRegistry _propertyRegistry;
        #endregion

        #region Properties
        /// <summary>
        /// KeyTitle and CheckTextKey return raw keys for the base to resolve, while the other texts
        /// are resolved here through GetString.
        /// </summary>
        protected override string KeyTitle => "MessageBox_Information_Title";
        public override string AgreementText => GetString("AlgoDeletionDisclaimer_Agreement");
        public override string AgreeButtonText => GetString("MessageBox_OkButton");
        public override string DontAgreeButtonText => GetString("MessageBox_CancelButton");
        protected override string CheckTextKey => "AlgoDeletionDisclaimer_CheckboxText";
        #endregion

        #region Constructor
        public AlgoDeletionDisclaimerViewModel(ILocalizationRegistry localizationRegistry,
            IPropertyRegistry propertyRegistry,
            IEventAggregator eventAggregator)
            : base(localizationRegistry, eventAggregator)
        {
            _propertyRegistry = propertyRegistry;

            // Fixed size, 400 wide by 180 high.
            DialogHeight = 180d;
            DialogWidth = 400d;
        }
        #endregion

        #region Overrides

        protected override void OnDontShowNextTime()
        {
            // Switching this global flag off is the only effect of opting out here.
            _propertyRegistry.Properties.GlobalSettings.IsAlgoDeletionDisclaimer = false;
        }

        #endregion
    }
}
