using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Body of the confirmation dialogs (cancel order, cancel all orders, remove attached orders); the asynchronous dialog window around it holds the model.
    /// </summary>
    public partial class ConfirmationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfirmationView"/> class.
        /// </summary>
        public ConfirmationView()
        {
            InitializeComponent();
        }
    }
}
