/*
 * Saved layout of a grid: per-column state keyed by each column's string Tag, plus the sort order.
 * The two XmlIgnore flags are runtime-only and are not serialized. The indexer and the SetDefault,
 * SetColumn and IsValid methods each recreate Columns if deserialization left it null. IsValid
 * removes entries for columns the grid no longer has before it checks display indexes, so calling
 * it changes the stored state.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Serialization;
using IxneDor.Collections;
using GALVENO.UI.Docking;
using GALVENO.UI.Workspaces;
using Telerik.Windows.Controls;
using SortingState = GALVENO.UI.Workspaces.SortingState;

namespace SolnoTix.Controls
{
    public class GridState : SavedState
    {
        public GridState()
        {
            Columns = new SerializableDictionary<string, ColumnState>();
        }

        [XmlIgnore]
        public bool InitialLoad { get; set; }

        [XmlIgnore]
        public bool NeedAutosizeColumns { get; set; }

        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Is used in serialization")]
        public SerializableDictionary<string, ColumnState> Columns { get; set; }

        public SortingState[] Sorting { get; set; }

        /// <summary>
        /// The getter returns null for an unknown key and adds nothing. The setter adds or replaces
        /// the entry.
        /// </summary>
        public ColumnState this[string key]
        {
            get
            {
                if (Columns == null)
                {
                    Columns = new SerializableDictionary<string, ColumnState>();
                }

                ColumnState result;
                Columns.TryGetValue(key, out result);
                return result;
            }

            set
            {
                if (Columns == null)
                {
                    Columns = new SerializableDictionary<string, ColumnState>();
                }

                Columns[key] = value;
            }
        }

        public void SetColumnVisibility(string key, bool isVisible)
        {
            SetColumn(key, s => s.IsVisible = isVisible);
        }

        public void HideColumn(string key)
        {
            SetColumn(key, s => s.IsHidden = true);
        }

        public void SetIsHiddenColumn(string key, bool value)
        {
            SetColumn(key, s => s.IsHidden = value);
        }

        /// <summary>
        /// An existing entry is changed in place. Otherwise a new entry is created with
        /// DisplayIndex set to the current count minus one: with three saved columns it gets 2, and
        /// with none it gets -1. The indexer call runs first so that Columns is not null when it is
        /// counted.
        /// </summary>
        private void SetColumn(string key, System.Action<ColumnState> action)
        {
            var column = this[key];
            if (column != null)
            {
                action(column);
                return;
            }

            column = new ColumnState
            {
                DisplayIndex = Columns.Count() - 1
            };

            action(column);
            Columns[key] = column;
        }

        /// <summary>
        /// Replaces the entry of every column with a non-blank Tag with visible, auto-width state
        /// that has no fixed display index. Entries for other keys are kept.
        /// </summary>
        public void SetDefault(GridViewColumnCollection columns)
        {
            if (Columns == null)
            {
                Columns = new SerializableDictionary<string, ColumnState>();
            }

            foreach (var column in columns)
            {
                var key = column.Tag as string;
                if (!string.IsNullOrWhiteSpace(key))
                {
                    Columns[key] = new ColumnState
                    {
                        DisplayIndex = null,
                        IsVisible = true,
                        Width = new ColumnWidth { Type = GridViewLengthUnitType.Auto }
                    };
                }
            }
        }

        /// <summary>
        /// Stale columns are removed first so they cannot cause false duplicates or range failures.
        /// A null DisplayIndex counts as -1 and always passes. With 5 grid columns, an index of 5
        /// makes the state invalid.
        /// </summary>
        public bool IsValid(GridViewColumnCollection gridColumns)
        {
            if (Columns == null)
            {
                return true;
            }

            ClearOldCoumns(gridColumns);
            if (HasDisplayIndexDuplicates)
            {
                return false;
            }

            return Columns.Values.All(e => (e.DisplayIndex ?? -1) < gridColumns.Count);
        }

        /// <summary>
        /// Only visible columns with a non-negative display index are compared, so hidden columns
        /// and unset indexes may share numbers.
        /// </summary>
        private bool HasDisplayIndexDuplicates
        {
            get
            {
                return
                    Columns.Values.Where(e => e.IsVisible && e.DisplayIndex.HasValue)
                        .Select(e => e.DisplayIndex ?? -1)
                        .Where(e => e > -1)
                        .GroupBy(e => e)
                        .Any(e => e.Count() > 1);
            }
        }

        /// <summary>
        /// Keys that match no string Tag among the grid's current columns are removed. Columns
        /// whose Tag is not a string contribute no name.
        /// </summary>
        private void ClearOldCoumns(GridViewColumnCollection gridColumns)
        {
            var actualColumnNames = gridColumns.OfType<GridViewColumn>()
                .Select(e => e.Tag as string)
                .Where(e => e != null).ToArray();

            var oldColumnsNames = Columns.Keys.Except(actualColumnNames).ToArray();
            if (oldColumnsNames.IsNotEmpty())
            {
                oldColumnsNames.ForEach(e => Columns.Remove(e));
            }
        }
    }
}
