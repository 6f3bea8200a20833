using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Window asking to confirm an algorithm's action. The view model is its data context.
    /// </summary>
    public partial class AlgoConfirmationView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AlgoConfirmationView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public AlgoConfirmationView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
