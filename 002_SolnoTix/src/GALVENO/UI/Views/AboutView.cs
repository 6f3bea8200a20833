using GALVENO.UI.Interfaces;
using SolnoTix.Controls;

namespace GALVENO.UI.Views
{
    /// <summary>
    /// Window of the About box; the dialog model is its data context.
    /// </summary>
    public partial class AboutView : CiWindow
    {
        public AboutView(IDialogViewModel model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
