using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Lists
{
    /// <summary>
    /// Dockable panel with the closed orders. The model is its data context.
    /// </summary>
    public partial class OrderHistoryListView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OrderHistoryListView"/> class.
        /// </summary>
        /// <param name="model">The dockable model around the list's view model.</param>
        public OrderHistoryListView(object model)
        {
            this.DataContext = model;
            this.InitializeComponent();
        }
    }
}
