using System.Windows;
using System.Windows.Controls;
using CydaFen.DeveloperModule.ViewModels;

namespace CydaFen.DeveloperModule.Views
{
    /// <summary>
    /// The studio's manager of the instruments and price series stored for back tests. Everything shown comes from the view model set as its data context.
    /// </summary>
    public partial class DataManagerView : UserControl
    {
        public DataManagerView(DataManagerViewModel model)
        {
            InitializeComponent();
            DataContext = model;
        }

        /// <summary>
        /// Hands the node picked in the series tree to the tree's model (a tree view's selected item can't be bound).
        /// </summary>
        private void OnSeriesTreeSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ((SeriesTreeViewModel)((FrameworkElement)sender).DataContext).SelectedItem = e.NewValue;
        }
    }
}
