using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Lists
{
    /// <summary>
    /// Dockable panel with an activity list (trading or alerts activity). The model is its data context.
    /// </summary>
    public partial class ActivityListView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActivityListView"/> class.
        /// </summary>
        /// <param name="model">The dockable model around the list's view model.</param>
        public ActivityListView(object model)
        {
            this.DataContext = model;
            this.InitializeComponent();
        }
    }
}
