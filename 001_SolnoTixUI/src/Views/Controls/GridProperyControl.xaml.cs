/*
 * Hosts a grid in a user control, exposes that grid as its IGridSetting, and sets the data context
 * to a private model holding one sample row.
 */
using System.Windows.Controls;
using GALVENO.UI.Services;
using SolnoTix.Controls.GridView;

namespace SolnoTix.UI.Views.Controls
{
    /// <summary>
    /// Логика взаимодействия для GridProperyControl.xaml
    /// </summary>
    public partial class GridProperyControl : UserControl
    {
        public GridProperyControl()
        {
            this.InitializeComponent();
            // The data context is set only after InitializeComponent has built the control's
            // content.
            this.DataContext = new Model();
        }

        public IGridSetting Settings
        {
            get
            {
                // Returns the grid element itself, so settings applied through this property act
                // on the displayed grid.
                return grid;
            }
        }

        private class DataRow
        {
            public string Test { get; set; }
        }

        private class Model
        {
            public Model()
            {
                // One row whose Test value is "1" gives the grid one item to show.
                Items = new DataRow[] { new DataRow() { Test = "1" } };
            }

            public DataRow[] Items { get; set; }
        }
    }
}
