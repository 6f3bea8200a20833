using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views
{
    /// <summary>
    /// Window with the details of one activity message. The view model is its data context.
    /// </summary>
    public partial class ActivityDetailsView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActivityDetailsView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public ActivityDetailsView(object model)
            : base(model)
        {
            this.InitializeComponent();
        }
    }
}
