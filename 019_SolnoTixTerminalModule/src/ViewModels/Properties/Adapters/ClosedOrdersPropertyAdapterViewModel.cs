/*
 * Grid property adapter for closed orders. It hands the closed-orders settings from the property
 * registry to the common grid base and supplies the localization key for the title.
 */
using GALVENO.Services.Localization;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.UI.ViewModels.Properties.Adapters;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters
{
    public class ClosedOrdersPropertyAdapterViewModel : CommonGridPropertyAdapterViewModel
    {
        #region Constructors

        public ClosedOrdersPropertyAdapterViewModel(IPropertyRegistry propertyRegistry, ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry, propertyRegistry.Properties.ClosedOrders)
        {
        }

        #endregion

        #region Properties

        protected override string KeyTitle
        {
            get { return "ClosedOrdersProperty_Title"; }
        }

        #endregion
    }
}
