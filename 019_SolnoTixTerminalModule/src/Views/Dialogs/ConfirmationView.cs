using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Body of the confirmation dialogs (cancel order, cancel all orders, remove attached orders); the asynchronous dialog window around it holds the model.
    /// </summary>
    public class ConfirmationView : UserControl
    {
    }
}
