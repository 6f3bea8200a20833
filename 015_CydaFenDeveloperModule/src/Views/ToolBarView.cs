using System.Windows.Controls;
using CydaFen.DeveloperModule.ViewModels;

namespace CydaFen.DeveloperModule.Views
{
    /// <summary>
    /// The studio's tool bar. Everything shown comes from the view model set as its data context.
    /// </summary>
    public partial class ToolBarView : UserControl
    {
        public ToolBarView(ToolBarViewModel model)
        {
            InitializeComponent();
            DataContext = model;
        }
    }
}
