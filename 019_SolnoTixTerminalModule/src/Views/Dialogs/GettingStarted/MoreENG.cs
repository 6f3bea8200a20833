using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs.GettingStarted
{
    /// <summary>
    /// The "more information" page of the getting started details, in English.
    /// </summary>
    public partial class MoreENG : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MoreENG"/> class.
        /// </summary>
        public MoreENG()
        {
            InitializeComponent();
        }
    }
}
