using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views
{
    /// <summary>
    /// Content of the dealer's re-quote confirmation; the asynchronous dialog window around it
    /// carries the quote confirmation model.
    /// </summary>
    public partial class QuoteConfirmationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuoteConfirmationView"/> class.
        /// </summary>
        public QuoteConfirmationView()
        {
            InitializeComponent();
        }
    }
}
