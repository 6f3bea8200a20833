/*
 * Grid property adapter for the news list, passing the NewsProperties registry section and the
 * news title key to the common grid adapter base.
 */
using SolnoTix.UI.ViewModels.Properties.Adapters;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.Lists
{
    public class NewsAdapterViewModel : CommonGridPropertyAdapterViewModel
    {
        protected override string KeyTitle
        {
            get { return "News_Properties_Title"; }
        }

        /// <summary>
        /// The registry is read in the base call, so it must not be null.
        /// </summary>
        public NewsAdapterViewModel(ILocalizationRegistry localizationRegistry,
                                    IPropertyRegistry propertyRegistry)
            : base(localizationRegistry, propertyRegistry.Properties.NewsProperties)
        {}
    }
}
