using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Window with the chasing-returns disclaimer. The view model is its data context.
    /// </summary>
    public partial class ChasingReturnsDisclaimerView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChasingReturnsDisclaimerView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public ChasingReturnsDisclaimerView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
