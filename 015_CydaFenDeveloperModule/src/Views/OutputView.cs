using System.Windows.Controls;
using CydaFen.DeveloperModule.ViewModels;

namespace CydaFen.DeveloperModule.Views
{
    /// <summary>
    /// The output the active code package wrote. Everything shown comes from the view model set as its data context.
    /// </summary>
    public partial class OutputView : UserControl
    {
        public OutputView(OutputViewModel model)
        {
            InitializeComponent();
            DataContext = model;
        }
    }
}
