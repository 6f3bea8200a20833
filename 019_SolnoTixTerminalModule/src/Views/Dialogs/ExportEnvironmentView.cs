using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Window to export the workspaces and settings. The view model is its data context.
    /// </summary>
    public partial class ExportEnvironmentView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportEnvironmentView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public ExportEnvironmentView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
