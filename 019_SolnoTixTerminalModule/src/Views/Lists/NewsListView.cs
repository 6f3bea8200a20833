using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Lists
{
    /// <summary>
    /// Dockable panel with the news. The model is its data context.
    /// </summary>
    public partial class NewsListView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NewsListView"/> class.
        /// </summary>
        /// <param name="model">The dockable model around the list's view model.</param>
        public NewsListView(object model)
        {
            this.DataContext = model;
            this.InitializeComponent();
        }
    }
}
