/*
 * Attached to a RadContextMenu, this makes the grid row and the cell under the click selected and
 * current when the menu opens, so menu commands target the right-clicked row.
 */
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolnoTix.Controls.Behaviors
{
    public static class SelectGridRowBehavior
    {
        public static readonly DependencyProperty AttachProperty =
            DependencyProperty.RegisterAttached("Attach", typeof(bool), typeof(RadGridView),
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
            // The property is registered with RadGridView as owner, but the target is cast to
            // RadContextMenu, so setting it on any other element throws here.
            var element = (RadContextMenu)d;
            var isAttached = (bool)e.NewValue;
            // Only a change to true subscribes, and setting false leaves an existing subscription
            // in place.
            if (!isAttached)
                return;
            if (element != null)
                element.Opened += MenuOpened;
        }

        static void MenuOpened(object sender, RoutedEventArgs e)
        {
            var contextMenu = (RadContextMenu)sender;

            var row = contextMenu.GetClickedElement<GridViewRow>();
            if (row != null)
            {
                // Each flag is set only when not already true, which avoids raising property
                // changes for no reason.
                if (!row.IsSelected)
                    row.IsSelected = true;
                if (!row.IsCurrent)
                    row.IsCurrent = true;
            }

            // The cell is looked up apart from the row, so a click on a cell also moves the
            // current cell.
            var cell = contextMenu.GetClickedElement<GridViewCell>();
            if (cell != null && !cell.IsCurrent)
                cell.IsCurrent = true;
        }
    }
}
