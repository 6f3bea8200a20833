using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs.GettingStarted
{
    /// <summary>
    /// The "more information" page of the getting started details, in Japanese.
    /// </summary>
    public partial class MoreJPN : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MoreJPN"/> class.
        /// </summary>
        public MoreJPN()
        {
            InitializeComponent();
        }
    }
}
