using System.Windows.Controls;
using CydaFen.DeveloperModule.ViewModels;

namespace CydaFen.DeveloperModule.Views
{
    /// <summary>
    /// The list of a kind of algorithm (trading systems or indicators) of the studio. Everything shown comes from the view model set as its data context.
    /// </summary>
    public partial class AlgorithmListView : UserControl
    {
        public AlgorithmListView(AlgorithmListViewModel model)
        {
            InitializeComponent();
            DataContext = model;
        }
    }
}
