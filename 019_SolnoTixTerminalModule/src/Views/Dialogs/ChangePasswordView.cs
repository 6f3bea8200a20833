using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Window to change the user's password. The view model is its data context.
    /// </summary>
    public partial class ChangePasswordView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangePasswordView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public ChangePasswordView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
