using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Lists
{
    /// <summary>
    /// Dockable panel with the market subscriptions. The model is its data context.
    /// </summary>
    public partial class MarketSubscriptionListView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MarketSubscriptionListView"/> class.
        /// </summary>
        /// <param name="model">The dockable model around the list's view model.</param>
        public MarketSubscriptionListView(object model)
        {
            this.DataContext = model;
            this.InitializeComponent();
        }
    }
}
