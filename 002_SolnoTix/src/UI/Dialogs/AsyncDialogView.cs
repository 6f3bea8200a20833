using GALVENO.UI.Interfaces;
using SolnoTix.Controls;

namespace SolnoTix.UI.Dialogs
{
    /// <summary>
    /// Window of an asynchronous dialog: shows the dialog's own view as its content, with the
    /// asynchronous model (submit, cancel, busy state and errors) as data context.
    /// </summary>
    public partial class AsyncDialogView : CiWindow
    {
        public AsyncDialogView(object content, IAsyncViewModel model)
            : base(model)
        {
            InitializeComponent();
            Body.Content = content;
        }
    }
}
