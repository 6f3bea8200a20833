using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Window to name a workspace. The view model is its data context.
    /// </summary>
    public partial class WorkspaceNameView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkspaceNameView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public WorkspaceNameView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
