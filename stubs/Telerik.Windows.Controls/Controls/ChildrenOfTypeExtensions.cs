// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the visual tree helpers for descendants.
namespace Telerik.Windows.Controls
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Finds the visual descendants of an element.
    /// </summary>
    public static class ChildrenOfTypeExtensions
    {
        /// <summary>
        /// Every visual descendant of type T, depth first.
        /// </summary>
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            var count = element is Visual || element is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetChildrenCount(element) : 0;
            for (var i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(element, i);
                if (child is T found)
                {
                    yield return found;
                }

                foreach (var descendant in child.ChildrenOfType<T>())
                {
                    yield return descendant;
                }
            }
        }

        /// <summary>
        /// The first visual descendant of type T, or null.
        /// </summary>
        public static T FindChildByType<T>(this DependencyObject element) where T : DependencyObject => element.ChildrenOfType<T>().FirstOrDefault();
    }
}
