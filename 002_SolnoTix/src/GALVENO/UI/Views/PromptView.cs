using GALVENO.UI.Interfaces;
using SolnoTix.Controls;

namespace GALVENO.UI.Views
{
    /// <summary>
    /// Window of a prompt for a line of text; the dialog model is its data context.
    /// </summary>
    public partial class PromptView : CiWindow
    {
        public PromptView(IDialogViewModel model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
