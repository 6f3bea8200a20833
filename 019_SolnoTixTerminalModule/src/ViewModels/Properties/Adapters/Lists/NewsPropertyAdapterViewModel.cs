/*
 * Property page for the news grid that adds no items of its own, binding the registry's
 * NewsProperties entry. Unlike its sibling pages, its constructor takes the localization registry
 * first and the property registry second.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.UI.ViewModels.Properties.Adapters;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists
{
    public class NewsPropertyAdapterViewModel : CommonGridPropertyAdapterViewModel
    {
        #region Overrides

        protected override string KeyTitle => "News_Properties_Title";

        #endregion

        #region Constructors

        public NewsPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry, IPropertyRegistry propertyRegistry)
            : base(localizationRegistry, propertyRegistry.Properties.NewsProperties)
        {
        }

        #endregion
    }
}
