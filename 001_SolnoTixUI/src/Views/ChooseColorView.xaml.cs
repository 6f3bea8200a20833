/*
 * Window whose constructor hands the given model to the CiWindow base, then loads its XAML
 * content.
 */
using System.Windows;
using System.Windows.Controls;
using SolnoTix.Controls;

namespace SolnoTix.UI.Views
{
    public partial class ChooseColorView : CiWindow
    {
        public ChooseColorView(object model)
            : base(model)
        {
            InitializeComponent();
        }
    }
}
