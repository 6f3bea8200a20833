/*
 * Property page for the closed positions grid that adds no items of its own: it passes the
 * registry's ClosedPositions settings to the common grid base and supplies only the title key.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.UI.ViewModels.Properties.Adapters;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists
{
    public class ClosedPositionsPropertyAdapterViewModel : CommonGridPropertyAdapterViewModel
    {
        #region Overrides

        protected override string KeyTitle => "ClosedPositionsProperty_Title";

        #endregion

        #region Constructors

        public ClosedPositionsPropertyAdapterViewModel(IPropertyRegistry propertyRegistry, ILocalizationRegistry localizationRegistry) : base(localizationRegistry, propertyRegistry.Properties.ClosedPositions)
        {
        }

        #endregion
    }
}
