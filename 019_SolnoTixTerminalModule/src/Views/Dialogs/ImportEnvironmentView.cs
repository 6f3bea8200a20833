using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Window to import workspaces and settings. The view model is its data context.
    /// </summary>
    public partial class ImportEnvironmentView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImportEnvironmentView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public ImportEnvironmentView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
