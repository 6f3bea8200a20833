using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs.GettingStarted
{
    /// <summary>
    /// The "more information" page of the getting started details, in Chinese.
    /// </summary>
    public partial class MoreCHS : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MoreCHS"/> class.
        /// </summary>
        public MoreCHS()
        {
            InitializeComponent();
        }
    }
}
