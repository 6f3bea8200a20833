using GALVENO.UI.Interfaces;
using SolnoTix.Controls;

namespace GALVENO.UI.Views
{
    /// <summary>
    /// Window of an unhandled error report; the dialog model is its data context.
    /// </summary>
    public partial class ErrorView : CiWindow
    {
        public ErrorView(IDialogViewModel model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
