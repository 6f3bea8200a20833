/*
 * Markets grid properties with switches for showing price arrows and price highlighting.
 */
using GALVENO.UI.ViewModels;

namespace SolnoTix.TerminalModule.ViewModels.Properties.ViewModels
{
    public interface IMarketsGridPropertyViewModel : ICommonGridPropertyViewModel
    {
        bool IsPriceArrowVisible { get; set; }

        bool IsPriceHighlightVisible { get; set; }
    }
}
