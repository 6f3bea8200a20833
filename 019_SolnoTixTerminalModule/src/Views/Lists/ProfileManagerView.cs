using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Lists
{
    /// <summary>
    /// Dockable panel with the trading advisor profiles. The model is its data context.
    /// </summary>
    public partial class ProfileManagerView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProfileManagerView"/> class.
        /// </summary>
        /// <param name="model">The dockable model around the list's view model.</param>
        public ProfileManagerView(object model)
        {
            this.DataContext = model;
            this.InitializeComponent();
        }
    }
}
