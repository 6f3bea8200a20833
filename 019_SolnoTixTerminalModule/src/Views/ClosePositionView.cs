using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views
{
    /// <summary>
    /// Body of the close-position dialogs (close, close all, close market positions, reverse); the asynchronous dialog window around it holds the model.
    /// </summary>
    public partial class ClosePositionView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClosePositionView"/> class.
        /// </summary>
        public ClosePositionView()
        {
            InitializeComponent();
        }
    }
}
