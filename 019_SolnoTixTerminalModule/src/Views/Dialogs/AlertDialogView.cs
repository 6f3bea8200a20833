using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Body of the price alert dialog; the asynchronous dialog window around it holds the model.
    /// </summary>
    public partial class AlertDialogView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AlertDialogView"/> class.
        /// </summary>
        public AlertDialogView()
        {
            InitializeComponent();
        }
    }
}
