/*
 * Dialog view that passes its model to the base constructor, then loads its XAML content.
 */
using System.Windows;
using SolnoTix.Controls.Behaviors;

namespace SolnoTix.UI.Views.Dialogs
{
    public partial class MultiCommandDialogView
    {
        public MultiCommandDialogView(object model):base(model)
        {
            InitializeComponent();
        }
    }
}
