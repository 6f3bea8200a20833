/*
 * View-side contract for a sortable Telerik grid that exposes its rows and sort descriptors, can
 * re-sort itself, and reports whether any row is in edit mode.
 */
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Markets
{
    public interface ISortableListView
    {
        void ResortGrid();
        IEnumerable<GridViewRow> GridRows { get; }
        IEnumerable<ISortDescriptor> SortDescriptors { get; }
        bool HasRowInEditMode { get; }
    }
}
