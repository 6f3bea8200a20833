/*
 * Attached to a RadContextMenu, this selects the tree view item that was right-clicked when the
 * menu opens, so menu commands apply to that item.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace SolnoTix.Controls.Behaviors
{
    public static class SelectTreeViewItemBehavior
    {
        public static readonly DependencyProperty AttachProperty =
            DependencyProperty.RegisterAttached("Attach", typeof(bool), typeof(RadContextMenu),
                new PropertyMetadata(false, OnAttach));

        public static void SetAttach(DependencyObject obj, bool value)
        {
            obj.SetValue(AttachProperty, value);
        }

        public static bool GetAttach(DependencyObject obj)
        {
            return (bool)obj.GetValue(AttachProperty);
        }

        static void OnAttach(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = (RadContextMenu)d;
            var isAttached = (bool)e.NewValue;
            // Only a change to true subscribes, so clearing the property does not detach the
            // Opened handler.
            if (!isAttached)
                return;
            if (element != null)
                element.Opened += MenuOpened;
        }

        static void MenuOpened(object sender, RoutedEventArgs e)
        {
            // Uses a safe cast and returns quietly when the sender is not a context menu or no
            // tree item was clicked.
            var contextMenu = sender as RadContextMenu;
            if (contextMenu == null)
                return;
            var item = contextMenu.GetClickedElement<RadTreeViewItem>();
            if (item == null)
                return;
            // Only selection is set here, and unlike the grid behavior no current-item flag is
            // set.
            item.IsSelected = true;
        }
    }
}
