using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Body of the price alert dialog; the asynchronous dialog window around it holds the model.
    /// </summary>
    public class AlertDialogView : UserControl
    {
    }
}
