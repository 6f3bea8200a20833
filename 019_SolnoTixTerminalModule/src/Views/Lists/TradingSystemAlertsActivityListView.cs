using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Lists
{
    /// <summary>
    /// Dockable panel with the trading systems' alerts activity. The model is its data context.
    /// </summary>
    public partial class TradingSystemAlertsActivityListView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TradingSystemAlertsActivityListView"/> class.
        /// </summary>
        /// <param name="model">The dockable model around the list's view model.</param>
        public TradingSystemAlertsActivityListView(object model)
        {
            this.DataContext = model;
            this.InitializeComponent();
        }
    }
}
