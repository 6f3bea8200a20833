/*
 * Closes the drop-down of a Telerik RadDropDownButton when the pointer leaves its context menu or
 * when a menu item is clicked. Each handler finds the sender's nearest RadDropDownButton ancestor
 * and sets IsOpen to false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Telerik.Windows.Controls;

namespace CydaFen.DeveloperModule.Views
{
    /// <summary>
    /// Interaction logic for DataChartToolbarView.xaml
    /// </summary>
    public partial class DataChartToolbarView : UserControl
    {
        public DataChartToolbarView()
        {
            InitializeComponent();
        }

        private void OnContextMenuMouseLeave(object sender, MouseEventArgs e)
        {
            RadContextMenu contextMenu = sender as RadContextMenu;
            // Any other sender type ends the handler without closing anything.
            if (contextMenu == null)
                return;

            RadDropDownButton dropButton = contextMenu.ParentOfType<RadDropDownButton>();
            if (dropButton != null)
                dropButton.IsOpen = false;
        }
        private void OnMenuClick(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            RadMenuItem itemClicked = sender as RadMenuItem;
            if (itemClicked == null)
                return;

            RadDropDownButton dropButton = itemClicked.ParentOfType<RadDropDownButton>();
            // With no RadDropDownButton ancestor, the click leaves every drop-down as it is.
            if (dropButton != null)
                dropButton.IsOpen = false;
        }
    }
}
