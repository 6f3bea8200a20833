using System.Windows;
using CydaFen.DeveloperModule.ViewModels;
using SolnoTix.Controls;

namespace CydaFen.DeveloperModule.Views
{
    /// <summary>
    /// Dialog that picks the price series a trading system or indicator runs on. The model goes to the <see cref="CiWindow"/> base, which shows it.
    /// </summary>
    public partial class SelectDataSeriesView : CiWindow
    {
        public SelectDataSeriesView(object model)
            : base(model)
        {
            InitializeComponent();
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
