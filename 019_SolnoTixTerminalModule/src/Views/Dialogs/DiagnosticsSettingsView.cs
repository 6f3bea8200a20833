using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Window with the diagnostics settings. The view model is its data context.
    /// </summary>
    public partial class DiagnosticsSettingsView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DiagnosticsSettingsView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public DiagnosticsSettingsView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
