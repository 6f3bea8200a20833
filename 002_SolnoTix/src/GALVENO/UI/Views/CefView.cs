using GALVENO.UI.Interfaces;
using SolnoTix.Controls;

namespace GALVENO.UI.Views
{
    /// <summary>
    /// Window of an embedded web page; the dialog model is its data context.
    /// </summary>
    public class CefView : CiWindow
    {
        public CefView(IDialogViewModel model)
            : base(model)
        {
        }
    }
}
