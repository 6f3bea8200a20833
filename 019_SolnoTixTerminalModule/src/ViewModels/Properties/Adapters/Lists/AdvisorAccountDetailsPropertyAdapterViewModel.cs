/*
 * Property page for the advisor account details grid. It uses the same title key as the plain
 * account details page, but binds the registry's AdvisorAccountDetails entry, and every item comes
 * from the common grid base.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.UI.ViewModels.Properties.Adapters;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists
{
    public class AdvisorAccountDetailsPropertyAdapterViewModel : CommonGridPropertyAdapterViewModel
    {
        #region Overrides

        protected override string KeyTitle => "AccountDetailsProperty_Title";

        #endregion

        #region Constructors

        public AdvisorAccountDetailsPropertyAdapterViewModel(IPropertyRegistry propertyRegistry, ILocalizationRegistry localizationRegistry) : base(localizationRegistry, propertyRegistry.Properties.AdvisorAccountDetails)
        {
        }

        #endregion
    }
}
