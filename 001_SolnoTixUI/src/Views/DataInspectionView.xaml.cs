using GALVENO.UI.ViewModels.Panels;
using SolnoTix.UI.ViewModels;

namespace SolnoTix.UI.Views
{
    /// <summary>
    /// Panel showing the values of the inspected bar: one row per item, name and value.
    /// </summary>
    public partial class DataInspectionView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataInspectionView"/> class.
        /// </summary>
        public DataInspectionView(ContentDockableViewModel model)
        {
            // The docking service reads the panel's model from the data context; its content is
            // the inspection model.
            DataContext = model;
            InitializeComponent();

            // The inspection model fits the columns through the grid it is given here.
            ((DataInspectionViewModel)model.Content).Grid = this.gridView;
        }
    }
}
