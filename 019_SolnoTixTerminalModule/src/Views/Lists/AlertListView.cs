using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Lists
{
    /// <summary>
    /// Dockable panel with the price alerts. The model is its data context.
    /// </summary>
    public partial class AlertListView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AlertListView"/> class.
        /// </summary>
        /// <param name="model">The dockable model around the list's view model.</param>
        public AlertListView(object model)
        {
            this.DataContext = model;
            this.InitializeComponent();
        }
    }
}
