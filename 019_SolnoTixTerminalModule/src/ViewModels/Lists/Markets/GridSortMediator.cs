/*
 * Keeps a sorted market grid in order while row values change: between OnLoad and OnUnload it
 * listens for LocalTimeChangedEvent on the UI thread and, on each tick, CheckSorting asks whether
 * the on-screen row order still matches the active sort. The private GetNeedSort picks the first
 * sort descriptor whose path is listed in SortablePaths. It hands that path and direction to the
 * overridable GetNeedSort, whose base answer is false. A subclass can answer it with the protected
 * row-scanning overload and CompareNullableDecimal, and the grid is resorted only when the answer
 * is true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GALVENO.Services;
using GALVENO.Services.Time;
using GALVENO.UI.GridView;
using SolnoTix.Services;
using Prism.Events;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Markets
{
    public abstract class GridSortMediator<TView> : DockingPanelMediator where TView : class
    {
        private readonly IComparer<decimal?> _nullableDecimalComparer;
        private readonly LocalTimeChangedEvent _localTimeChangedEvent;
        private readonly ISortableListView _grid;

        protected IEventAggregator EventAggregator { get; private set; }

        protected GridSortMediator(ISortableListView grid, IEventAggregator eventAggregator)
        {
            _grid = grid;
            _nullableDecimalComparer = Comparer<decimal?>.Default;
            EventAggregator = eventAggregator;
            _localTimeChangedEvent = EventAggregator.GetEvent<LocalTimeChangedEvent>();
        }

        public override void OnLoad()
        {
            _localTimeChangedEvent.Subscribe(OnLocalTimeChangedEvent, ThreadOption.UIThread);
        }

        public override void OnUnload()
        {
            _localTimeChangedEvent.Unsubscribe(OnLocalTimeChangedEvent);
        }

        private void OnLocalTimeChangedEvent(DateTime obj)
        {
            CheckSorting();
        }

        /// <summary>
        /// Sort member paths this mediator reacts to; a sort on any other column is never
        /// rechecked. GetNeedSort calls Contains on it on every tick, so it needs a value before
        /// OnLoad.
        /// </summary>
        protected string[] SortablePaths { private get; set; }

        protected void CheckSorting()
        {
            if (GetNeedSort())
                _grid.ResortGrid();
        }

        private bool GetNeedSort()
        {
            // The check is skipped while a row is in edit mode, so a resort never happens during
            // an edit.
            if (_grid == null || _grid.HasRowInEditMode) return false;
            var sortDescriptor =
                _grid.SortDescriptors.FirstOrDefault(e => SortablePaths.Contains(GetSortPath(e))) as ColumnSortDescriptor;
            if (sortDescriptor == null || !sortDescriptor.Column.IsVisible)
                return false;
            return GetNeedSort(GetSortPath(sortDescriptor), sortDescriptor.SortDirection);
        }

        protected virtual bool GetNeedSort(string path, ListSortDirection sortDirection)
        {
            return false;
        }

        private static string GetSortPath(ISortDescriptor sortDescriptor)
        {
            var generalSortDescriptor = sortDescriptor as SortDescriptor;
            if (generalSortDescriptor != null) return generalSortDescriptor.Member;
            var sortDesc = sortDescriptor as ColumnSortDescriptor;
            // A SortDescriptor gives its Member directly, a ColumnSortDescriptor gives its
            // column's SortMemberPath, and any other kind of descriptor yields null.
            return sortDesc == null ? null : sortDesc.Column.SortMemberPath;
        }

        protected bool GetNeedSort(ListSortDirection sortDirection, Func<TView, TView, int> getDiff, Predicate<TView> rowFilter = null)
        {
            // Rows are taken in their current on-screen order, keeping only those whose
            // DataContext is a TView and that pass rowFilter when one is given.
            var rows = _grid.GridRows.Select(e => e.DataContext as TView).Where(e => e != null && (rowFilter == null || rowFilter(e))).ToArray();
            // Each adjacent pair is compared, and one pair out of order is enough. Example,
            // ascending with values 3, 5, 4: comparing 5 with 4 gives 1, so the method returns
            // true. Only a getDiff result of exactly 1 (ascending) or -1 (descending) counts,
            // which is what CompareNullableDecimal returns.
            for (var i = 1; i < rows.Length; ++i)
            {
                var item1 = rows[i - 1];
                var item2 = rows[i];
                if (item1 == null || item2 == null)
                    continue;
                var diff = getDiff(item1, item2);
                if (sortDirection == ListSortDirection.Ascending && diff == 1 ||
                    sortDirection == ListSortDirection.Descending && diff == -1)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Orders null before any value, so in an ascending sort rows with no value belong at the
        /// top.
        /// </summary>
        protected int CompareNullableDecimal(decimal? valueA, decimal? valueB)
        {
            return _nullableDecimalComparer.Compare(valueA, valueB);
        }
    }
}
