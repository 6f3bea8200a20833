using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Window asking to confirm logging off. The view model is its data context.
    /// </summary>
    public partial class ConfirmLogOffView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfirmLogOffView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public ConfirmLogOffView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
