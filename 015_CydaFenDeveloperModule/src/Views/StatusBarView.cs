using System.Windows.Controls;
using CydaFen.DeveloperModule.ViewModels;

namespace CydaFen.DeveloperModule.Views
{
    /// <summary>
    /// The studio's status bar. Everything shown comes from the view model set as its data context.
    /// </summary>
    public partial class StatusBarView : UserControl
    {
        public StatusBarView(StatusBarViewModel model)
        {
            InitializeComponent();
            DataContext = model;
        }
    }
}
