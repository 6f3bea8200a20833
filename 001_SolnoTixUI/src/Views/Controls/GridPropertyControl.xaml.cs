/*
 * Code-behind for a user control that exposes its grid element as IGridSetting. It sets its data
 * context to a fixed model with one row whose Test is "1", so the grid has a row to display.
 */
using GALVENO.UI.Services;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolnoTix.UI.Views.Controls
{
    /// <summary>
    /// Interaction logic for GridPropertyControl.xaml
    /// </summary>
    public partial class GridPropertyControl : UserControl
    {
        public IGridSetting Settings => grid;

        class DataRow
        {
            public string Test { get; set; }
        }
        class Model
        {
            public DataRow[] Items { get; set; }

            public Model()
            {
                Items = new[]
                {
                    new DataRow() { Test = "1" }
                };
            }
        }

        public GridPropertyControl()
        {
            InitializeComponent();

            // This runs after InitializeComponent, so the bindings declared in XAML resolve
            // against this model.
            this.DataContext = new Model();
        }
    }
}
