using SolnoTix.Controls;

namespace SolnoTix.UI.Dialogs
{
    /// <summary>
    /// Window of a message box; the message box model is its data context.
    /// </summary>
    public partial class MessageBoxView : CiWindow
    {
        public MessageBoxView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
