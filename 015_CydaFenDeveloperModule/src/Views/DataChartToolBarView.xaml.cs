/*
 * Toolbar code-behind in which a context menu's mouse-leave and a menu click both close the
 * drop-down button that contains the sender.
 */
namespace CydaFen.DeveloperModule.Views
{
    using System.Windows.Controls;
    using System.Windows.Input;
    using GALVENO.UI.Helpers;
    using Telerik.Windows;

    /// <summary>
    /// Interaction logic for DataChartToolBarView.xaml
    /// </summary>
    public partial class DataChartToolBarView : UserControl
    {
        public DataChartToolBarView()
        {
            InitializeComponent();
        }

        private void OnContextMenuMouseLeave(object sender, MouseEventArgs e)
        {
            UiHelper.CloseParentDropDownButton(sender);
        }

        private void OnMenuClick(object sender, RadRoutedEventArgs e)
        {
            UiHelper.CloseParentDropDownButton(sender);
        }
    }
}
