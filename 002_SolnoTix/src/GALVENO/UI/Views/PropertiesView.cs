using GALVENO.UI.Interfaces;
using SolnoTix.Controls;

namespace GALVENO.UI.Views
{
    /// <summary>
    /// Window of a properties (settings) dialog; the dialog model is its data context.
    /// </summary>
    public partial class PropertiesView : CiWindow
    {
        public PropertiesView(IDialogViewModel model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
