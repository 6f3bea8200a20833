using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Lists
{
    /// <summary>
    /// Panel to manage the workspaces. The model is its data context.
    /// </summary>
    public partial class ManageWorkspacesView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ManageWorkspacesView"/> class.
        /// </summary>
        /// <param name="model">The dockable model around the list's view model.</param>
        public ManageWorkspacesView(object model)
        {
            this.DataContext = model;
            this.InitializeComponent();
        }
    }
}
