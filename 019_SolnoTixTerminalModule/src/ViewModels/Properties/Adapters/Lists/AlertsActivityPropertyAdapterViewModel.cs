/*
 * Property page for the alerts activity list. It inherits the auto-scroll switch and the common
 * grid items from the activity base, and only binds the registry's AlertsActivity settings and its
 * own title key.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists
{
    public class AlertsActivityPropertyAdapterViewModel : ActivityPropertyAdapterViewModel
    {
        #region Overrides

        protected override string KeyTitle => "AlertsActivityProperty_Title";

        #endregion

        #region Constructors

        public AlertsActivityPropertyAdapterViewModel(IPropertyRegistry propertyRegistry, ILocalizationRegistry localizationRegistry) : base(localizationRegistry, propertyRegistry.Properties.AlertsActivity)
        {
        }

        #endregion
    }
}
