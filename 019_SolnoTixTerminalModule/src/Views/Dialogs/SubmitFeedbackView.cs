using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Body of the feedback dialog; the asynchronous dialog window around it holds the model.
    /// </summary>
    public class SubmitFeedbackView : UserControl
    {
    }
}
