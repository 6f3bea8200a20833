using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views
{
    /// <summary>
    /// Content of the dealer's re-quote confirmation; the asynchronous dialog window around it
    /// carries the quote confirmation model.
    /// </summary>
    public class QuoteConfirmationView : UserControl
    {
    }
}
