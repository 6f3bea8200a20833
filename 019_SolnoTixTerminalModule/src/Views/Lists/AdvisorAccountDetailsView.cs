using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Lists
{
    /// <summary>
    /// Dockable panel with the advisor's account details. The model is its data context.
    /// </summary>
    public partial class AdvisorAccountDetailsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdvisorAccountDetailsView"/> class.
        /// </summary>
        /// <param name="model">The dockable model around the list's view model.</param>
        public AdvisorAccountDetailsView(object model)
        {
            this.DataContext = model;
            this.InitializeComponent();
        }
    }
}
