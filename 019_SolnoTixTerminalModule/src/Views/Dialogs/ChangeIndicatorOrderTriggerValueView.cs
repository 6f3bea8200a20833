using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Window to change the trigger value of an indicator order. The view model is its data context.
    /// </summary>
    public partial class ChangeIndicatorOrderTriggerValueView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeIndicatorOrderTriggerValueView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public ChangeIndicatorOrderTriggerValueView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
