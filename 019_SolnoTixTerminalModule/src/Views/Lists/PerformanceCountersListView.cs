using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Lists
{
    /// <summary>
    /// Dockable panel with the performance counters. The model is its data context.
    /// </summary>
    public partial class PerformanceCountersListView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PerformanceCountersListView"/> class.
        /// </summary>
        /// <param name="model">The dockable model around the list's view model.</param>
        public PerformanceCountersListView(object model)
        {
            this.DataContext = model;
            this.InitializeComponent();
        }
    }
}
