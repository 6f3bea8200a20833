using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Lists
{
    /// <summary>
    /// Dockable panel with the pending orders. The model is its data context.
    /// </summary>
    public partial class PendingOrdersListView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PendingOrdersListView"/> class.
        /// </summary>
        /// <param name="model">The dockable model around the list's view model.</param>
        public PendingOrdersListView(object model)
        {
            this.DataContext = model;
            this.InitializeComponent();
        }
    }
}
