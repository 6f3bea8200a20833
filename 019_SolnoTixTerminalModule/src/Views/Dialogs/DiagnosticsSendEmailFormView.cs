using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Window to send the diagnostics by e-mail. The view model is its data context.
    /// </summary>
    public partial class DiagnosticsSendEmailFormView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiagnosticsSendEmailFormView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public DiagnosticsSendEmailFormView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
