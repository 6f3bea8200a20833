/*
 * Adds a grid extension that finds the first column whose Tag, as a string, equals the key, and
 * returns null if none matches.
 */
using System.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolnoTix.Controls
{
    public static class RadGridViewHelper
    {
        public static GridViewColumn FindColumn(this GridViewDataControl grid, string key)
        {
            // Tags that are not strings become null, so a null key matches the first such column.
            return grid.Columns.OfType<GridViewColumn>().FirstOrDefault(e => e.Tag as string == key);
        }
    }
}
