/*
 * WPF control whose grid links each data row's selection to its item's IsSelected value as the row
 * loads.
 */
using System.Windows.Controls;
using System.Windows.Data;
using GALVENO.UI.Extensions;
using Telerik.Windows.Controls.GridView;

namespace SolnoTix.TerminalModule.Views.Lists.Instruments
{
    public partial class InstrumentGridView : UserControl
    {
        public InstrumentGridView()
        {
            InitializeComponent();
        }

        private void GridView_OnRowLoaded(object sender, RowLoadedEventArgs e)
        {
            var row = e.Row as GridViewRow;

            // Rows that are not GridViewRow, such as header rows, cast to null and are skipped.
            if (row != null)
            {
                // Passes the item as source in TwoWay mode, so selection changes flow both ways.
                row.CreateBinding(GridViewRow.IsSelectedProperty, row.Item, BindingMode.TwoWay, "IsSelected");
            }
        }
    }
}
