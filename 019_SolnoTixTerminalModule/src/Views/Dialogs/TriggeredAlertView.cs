using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Window telling that an alert was triggered. The view model is its data context.
    /// </summary>
    public partial class TriggeredAlertView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TriggeredAlertView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public TriggeredAlertView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
