using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Controls;

namespace GALVENO.UI.Views
{
    /// <summary>
    /// Window of an embedded web page; the dialog model is its data context.
    /// </summary>
    public partial class CefView : CiWindow
    {
        public CefView(IDialogViewModel model)
            : base(model)
        {
            InitializeComponent();

            // The model places the browser window in this holder once the browser has started.
            (model as CefViewModel)?.SetHolder(Holder);
        }
    }
}
