using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views
{
    /// <summary>
    /// Window to edit a trading advisor profile. The view model is its data context.
    /// </summary>
    public partial class ProfileEditorView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProfileEditorView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public ProfileEditorView(object model)
            : base(model)
        {
            this.InitializeComponent();
        }
    }
}
