using System.Windows.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Body of the feedback dialog; the asynchronous dialog window around it holds the model.
    /// </summary>
    public partial class SubmitFeedbackView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SubmitFeedbackView"/> class.
        /// </summary>
        public SubmitFeedbackView()
        {
            InitializeComponent();
        }
    }
}
