/*
 * Dialog window code-behind that hands its model to the base window, then loads its XAML layout.
 */
namespace SolnoTix.UI.Views.Dialogs
{
    /// <summary>
    /// ChooseFontView
    /// </summary>
    public partial class ChooseFontView : SolnoTix.Controls.CiWindow
    {
        public ChooseFontView(object model) : base(model)
        {
            InitializeComponent();
        }
    }
}
