using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Lists
{
    /// <summary>
    /// Dockable panel with the price report. The model is its data context.
    /// </summary>
    public partial class PriceReportView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PriceReportView"/> class.
        /// </summary>
        /// <param name="model">The dockable model around the list's view model.</param>
        public PriceReportView(object model)
        {
            this.DataContext = model;
            this.InitializeComponent();
        }
    }
}
