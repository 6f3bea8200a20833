using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Lists
{
    /// <summary>
    /// Dockable panel with the open positions. The model is its data context.
    /// </summary>
    public partial class OpenPositionsListView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OpenPositionsListView"/> class.
        /// </summary>
        /// <param name="model">The dockable model around the list's view model.</param>
        public OpenPositionsListView(object model)
        {
            this.DataContext = model;
            this.InitializeComponent();
        }
    }
}
