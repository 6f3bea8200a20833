using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Window to set the spoofed key-value pairs of the login. The view model is its data context.
    /// </summary>
    public partial class SpoofKvpView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SpoofKvpView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public SpoofKvpView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
