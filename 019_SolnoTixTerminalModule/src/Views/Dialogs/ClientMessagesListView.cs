using SolnoTix.Controls;

namespace SolnoTix.TerminalModule.Views.Dialogs
{
    /// <summary>
    /// Window with the messages sent to the client. The view model is its data context.
    /// </summary>
    public partial class ClientMessagesListView : CiWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientMessagesListView"/> class.
        /// </summary>
        /// <param name="model">The view model.</param>
        public ClientMessagesListView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
