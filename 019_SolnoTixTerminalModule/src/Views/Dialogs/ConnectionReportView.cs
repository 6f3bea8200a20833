using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Window with the connection report. The view model is its data context.
    /// </summary>
    public partial class ConnectionReportView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionReportView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public ConnectionReportView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
