using System.Windows.Controls;
using CydaFen.DeveloperModule.ViewModels;

namespace CydaFen.DeveloperModule.Views
{
    /// <summary>
    /// The compile errors of the active code package. Everything shown comes from the view model set as its data context.
    /// </summary>
    public partial class ErrorListView : UserControl
    {
        public ErrorListView(ErrorListViewModel model)
        {
            InitializeComponent();
            DataContext = model;
        }
    }
}
