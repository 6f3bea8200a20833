using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Window with the one-click trading disclaimer. The view model is its data context.
    /// </summary>
    public partial class OneClickOrderDisclaimerView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OneClickOrderDisclaimerView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public OneClickOrderDisclaimerView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
