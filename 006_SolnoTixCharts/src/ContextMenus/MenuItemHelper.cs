/*
 * Turns a tree of MenuItemInfo descriptions into Telerik RadMenuItem controls. It copies the
 * separator flag, header, command and argument, resolves style and icon from resources, and
 * recurses into Children so the menu tree keeps its shape.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using IxneDor.Collections;
using Telerik.Windows.Controls;

namespace SolnoTix.Charts.ContextMenus
{
    public static class MenuItemHelper
    {
        public static IEnumerable<RadMenuItem> BuildItems(this IEnumerable<MenuItemInfo> items)
        {
            var menuItems = new List<RadMenuItem>();
            foreach (var item in items)
            {
                var menuItem = new RadMenuItem
                {
                    IsSeparator = item.IsSeparator,
                    Header = item.Name,
                    Command = item.Command,
                    CommandParameter = item.CommandArgument
                };

                if (!string.IsNullOrWhiteSpace(item.Style))
                {
                    // A missing key, or a resource that is not a Style, gives null and leaves the
                    // item without an explicit style.
                    menuItem.Style = Application.Current.Resources[item.Style] as Style;
                }

                if (!string.IsNullOrEmpty(item.ImageUrl))
                {
                    var image = new Image { Stretch = System.Windows.Media.Stretch.None };
                    // ImageUrl is used as a resource key, not a file path, and the reference keeps
                    // tracking the resource if it is replaced later.
                    image.SetResourceReference(Image.SourceProperty, item.ImageUrl);
                    menuItem.Icon = image;
                }

                // Children must be non-null here; every MenuItemInfo constructor ensures that.
                foreach (var child in item.Children.BuildItems()) menuItem.Items.Add(child);
                menuItems.Add(menuItem);
            }

            return menuItems;
        }
    }
}
