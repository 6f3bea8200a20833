// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the visual tree helpers for ancestors.
namespace Telerik.Windows.Controls
{
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Finds the visual ancestors of an element.
    /// </summary>
    public static class ParentOfTypeExtensions
    {
        /// <summary>
        /// The nearest visual ancestor of type T, or null.
        /// </summary>
        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            for (var parent = GetParent(element); parent != null; parent = GetParent(parent))
            {
                if (parent is T found)
                {
                    return found;
                }
            }

            return null;
        }

        /// <summary>
        /// The direct visual parent when it is of type T, otherwise null.
        /// </summary>
        public static T GetVisualParent<T>(this DependencyObject element) where T : DependencyObject => GetParent(element) as T;

        private static DependencyObject GetParent(DependencyObject element)
        {
            if (element is Visual || element is System.Windows.Media.Media3D.Visual3D)
            {
                return VisualTreeHelper.GetParent(element) ?? LogicalTreeHelper.GetParent(element);
            }

            return element is FrameworkContentElement content ? content.Parent : null;
        }
    }
}
