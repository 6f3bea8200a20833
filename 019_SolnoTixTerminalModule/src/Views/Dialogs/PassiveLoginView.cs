using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Login window. The view model is its data context.
    /// </summary>
    public partial class PassiveLoginView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PassiveLoginView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public PassiveLoginView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
