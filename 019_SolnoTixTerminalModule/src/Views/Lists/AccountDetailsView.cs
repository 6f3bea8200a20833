using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Lists
{
    /// <summary>
    /// Dockable panel with the account details. The model is its data context.
    /// </summary>
    public partial class AccountDetailsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AccountDetailsView"/> class.
        /// </summary>
        /// <param name="model">The dockable model around the list's view model.</param>
        public AccountDetailsView(object model)
        {
            this.DataContext = model;
            this.InitializeComponent();
        }
    }
}
