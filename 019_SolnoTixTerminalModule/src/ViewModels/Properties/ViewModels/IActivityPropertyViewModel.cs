/*
 * Activity grid properties, with an added option to auto scroll to new entries.
 */
using GALVENO.UI.ViewModels;

namespace SolnoTix.TerminalModule.ViewModels.Properties.ViewModels
{
    public interface IActivityPropertyViewModel : ICommonGridPropertyViewModel
    {
        bool IsAutoScrollToNew { get; set; }
    }
}
