using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Lists
{
    /// <summary>
    /// Dockable panel with the closed positions. The model is its data context.
    /// </summary>
    public partial class TradeHistoryListView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TradeHistoryListView"/> class.
        /// </summary>
        /// <param name="model">The dockable model around the list's view model.</param>
        public TradeHistoryListView(object model)
        {
            this.DataContext = model;
            this.InitializeComponent();
        }
    }
}
