using GALVENO.UI.Interfaces;
using SolnoTix.Controls;

namespace GALVENO.UI.Views
{
    /// <summary>
    /// Window of a text to read; the dialog model is its data context.
    /// </summary>
    public partial class TextView : CiWindow
    {
        public TextView(IDialogViewModel model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
