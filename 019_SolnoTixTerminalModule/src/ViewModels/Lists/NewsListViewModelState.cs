/*
 * Docking save state for a news list, holding an optional market id and whether linked mode is on.
 */
using GALVENO.UI.Docking;

namespace SolnoTix.TerminalModule.ViewModels.Lists
{
    public class NewsListViewModelState : SavedState
    {
        public int? MarketId { get; set; }
        public bool LinkedMode { get; set; }
    }
}
