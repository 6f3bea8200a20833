/*
 * Grid property adapter that adds nothing to CommonGridPropertyAdapterViewModel. It passes the
 * localization registry and the grid property view model straight to the base.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels;
using SolnoTix.UI.ViewModels.Properties.Adapters;

namespace SolnoTix.TerminalModule.ViewModels.Properties.ViewModels
{
    public class AllGridPropertyAdapterViewModel : CommonGridPropertyAdapterViewModel
    {
        public AllGridPropertyAdapterViewModel(ILocalizationRegistry localizationRegistry, ICommonGridPropertyViewModel model) : base(localizationRegistry, model)
        {
        }
    }
}
