using SolnoTix.TerminalModule.ViewModels.Lists.Markets;

namespace SolnoTix.TerminalModule.ViewModels.Lists
{
    /// <summary>
    /// The grid view of an instrument list: sortable, and able to keep its layout.
    /// </summary>
    public interface IInstrumentListView : ISortableListView
    {
        /// <summary>
        /// Keeps the current layout (columns, sorting) of the grid.
        /// </summary>
        void SaveGridState();
    }
}
