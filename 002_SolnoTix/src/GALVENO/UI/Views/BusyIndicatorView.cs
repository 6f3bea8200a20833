using GALVENO.UI.Interfaces;
using SolnoTix.Controls;

namespace GALVENO.UI.Views
{
    /// <summary>
    /// Window of the busy indicator shown while the interface is blocked; the dialog model is its data context.
    /// </summary>
    public partial class BusyIndicatorView : CiWindow
    {
        public BusyIndicatorView(IDialogViewModel model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
