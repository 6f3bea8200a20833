using SolnoTix.UI.ViewModels.InstrumentChart;

namespace SolnoTix.UI.Views
{
    /// <summary>
    /// Panel of the saved chart templates: the list and the commands acting on the selected one.
    /// </summary>
    public partial class ChartTemplateListView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChartTemplateListView"/> class.
        /// </summary>
        public ChartTemplateListView(ChartTemplateListViewModel model)
        {
            // The docking service reads the panel's model from the data context.
            DataContext = model;
            InitializeComponent();
        }
    }
}
