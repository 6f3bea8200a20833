using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views
{
    /// <summary>
    /// Body of the close-position dialogs (close, close all, close market positions, reverse); the asynchronous dialog window around it holds the model.
    /// </summary>
    public class ClosePositionView : UserControl
    {
    }
}
