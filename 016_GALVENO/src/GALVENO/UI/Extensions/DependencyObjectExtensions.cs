namespace GALVENO.UI.Extensions
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Threading;
    using System.Xml;

    public static class DependencyObjectExtensions
    {
        /// <summary>
        /// Tries the content-element parent, then the logical parent, then the visual parent. This
        /// lets the walk climb through elements that VisualTreeHelper alone cannot handle.
        /// </summary>
        public static DependencyObject GetParentObject(this DependencyObject child)
        {
            if (child == null)
                return null;

            //handle content elements separately
            ContentElement contentElement = child as ContentElement;
            if (contentElement != null)
            {
                DependencyObject parent = ContentOperations.GetParent(contentElement);
                if (parent != null)
                    return parent;

                FrameworkContentElement fce = contentElement as FrameworkContentElement;
                // A ContentElement is never passed to VisualTreeHelper, which accepts only Visual
                // and Visual3D.
                return fce != null ? fce.Parent : null;
            }

            //also try searching for parent in framework elements (such as DockPanel, etc)
            FrameworkElement frameworkElement = child as FrameworkElement;
            if (frameworkElement != null)
            {
                DependencyObject parent = frameworkElement.Parent;
                if (parent != null)
                    return parent;
            }

            //if it's not a ContentElement/FrameworkElement, rely on VisualTreeHelper
            return VisualTreeHelper.GetParent(child);
        }

        public static void CreateBinding(this FrameworkElement obj, DependencyProperty property, object source, BindingMode mode, string path)
        {
            var binding = new Binding(path)
            {
                Source = source,
                Mode = mode
            };
            obj.SetBinding(property, binding);

        }

        public static DependencyObject Clone(this DependencyObject obj)
        {
            // The copy is made through XAML serialization, so it carries only what XamlWriter
            // writes out. Bindings, event handlers and non-serializable values are lost.
            string savedObject = XamlWriter.Save(obj);
            return (DependencyObject)XamlReader.Load(XmlReader.Create(new StringReader(savedObject)));
        }

        public static void SetLocalization(this FrameworkElement obj, DependencyProperty property, string key)
        {

            // The binding depends on a "Localization" application resource that exposes a
            // Resources member. The path resolves against that object, and a missing key fails the
            // binding silently.
            var binding = new Binding("Resources." + key)
            {
                Mode = BindingMode.OneWay,
                Source = Application.Current.Resources["Localization"]
            };
            obj.SetBinding(property, binding);
        }

        public static bool IsDesignMode(this DependencyObject @object)
        {
            return DesignerProperties.GetIsInDesignMode(@object);
        }

        /// <summary>Recursively search for child controls matching the selector.</summary>
        /// <typeparam name="T"/>controltype.</typeparam>
        /// <param name="object">Current object visual root to search from.</param>
        /// <returns>Enumerator listing of matching child controls.</returns>
        public static IEnumerable<T> FindChildren<T>(this DependencyObject @object) where T : DependencyObject
        {
            if (@object == null)
            {
                yield break;
            }

            // Walks the visual tree depth-first, parent before children, and yields nested matches
            // too. The tree must be loaded, or templated children are absent.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(@object); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(@object, i);
                var typed = child as T;
                if (typed != null)
                {
                    yield return typed;
                }
                foreach (T nestedChild in FindChildren<T>(child))  // recursive call
                {
                    yield return nestedChild;
                }
            }
        }

        /// <summary>
        /// Return the specific parent type 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="item"></param>
        /// <param name="stopAt"> Null for any type</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Reviewed. Suppression is OK here.")]
        public static T FindParent<T>(this DependencyObject item, System.Type stopAt)
            where T : class
        {
            // Starts at the item itself, so an item that is already a T is returned.
            var tObject = item as T;
            if (tObject != null)
                return tObject;

            // Uses the visual parent only, so the search stops at content elements and at
            // logical-only parents.
            if (item is ContentElement) return null;
            var parentObject = VisualTreeHelper.GetParent(item);
            if (parentObject == null) return null;

            var type = parentObject.GetType();

            // The stop type is checked before T, so a parent that is both the stop type and a T
            // returns null.
            if (stopAt != null)
            {
                if (type.IsSubclassOf(stopAt) || type == stopAt)
                {
                    return null;
                }
            }

            if (type.IsSubclassOf(typeof(T)) || type == typeof(T))
            {
                return parentObject as T;
            }

            return parentObject.FindParent<T>(stopAt);
        }

        /// <summary>
        /// Return the nearest parent by type
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="item"></param>
        /// <returns></returns>
        public static T FindParent<T>(this DependencyObject item)
            where T : class
        {
            var tObject = item as T;
            if (tObject != null)
                return tObject;

            var parentObject = VisualTreeHelper.GetParent(item);
            if (parentObject == null) return null;

            var type = parentObject.GetType();
            if (type.IsSubclassOf(typeof(T)) || type == typeof(T))
            {
                return parentObject as T;
            }

            return parentObject.FindParent<T>();
        }

        /// <summary>
        /// Recursively checks ValidationErrors in object (useful for checking all controls in form or window). 
        /// Mitigates creation of some bogus ValidationErrors
        /// </summary>
        /// <param name="obj">Enum obj => controls</param>
        /// <returns>false in some of properties contain error</returns>
        public static bool IsValid(this DependencyObject obj)
        {
            //check ValidationErrors for current control
            LocalValueEnumerator localValueEnumerator = obj.GetLocalValueEnumerator();
            // Only locally set bindings are inspected. Bindings that come from styles or templates
            // are not seen.
            while (localValueEnumerator.MoveNext())
            {
                LocalValueEntry entry = localValueEnumerator.Current;
                if (BindingOperations.IsDataBound(obj, entry.Property))
                {
                    BindingExpression binding = BindingOperations.GetBindingExpression(obj, entry.Property);
                    if (binding != null && binding.HasError)               
                    {
                        return false;
                    }
                }
            }
            // Children are walked through the logical tree and return at the first error. Template
            // parts outside the logical tree are not checked.
            return LogicalTreeHelper.GetChildren(obj).OfType<DependencyObject>().All(IsValid);
        }

        /// <summary>
        /// Recursively update bindings in object (useful for updatin all controls in form or window).
        /// Updating:
        ///  1. All control when they fire the event, Binding.Updatesourcetrigger is onlychanged. Using this method,call this UpdateBindings () method to update manually.
        ///  2. Form validation is performed automatically via different interactors. If this is not the case, the validation needs to be triggered manually
        /// </summary>
        /// <param name="obj">Enum obj => controls</param>
        public static void UpdateBindings(this DependencyObject obj)
        {
            // check ValidationErrors for current control
            LocalValueEnumerator localValueEnumerator = obj.GetLocalValueEnumerator();
            while (localValueEnumerator.MoveNext())
            {
                LocalValueEntry entry = localValueEnumerator.Current;
                if (BindingOperations.IsDataBound(obj, entry.Property))
                {
                    var binding = BindingOperations.GetBindingExpression(obj, entry.Property);
                    if (binding != null)
                    {
                        // Pushes the current target values into their sources, which also runs the
                        // binding validation rules.
                        binding.UpdateSource();
                    }
                }
            }

            // Children are walked through the logical tree, like IsValid.
            foreach (DependencyObject subObj in LogicalTreeHelper.GetChildren(obj).OfType<DependencyObject>())
            {
                UpdateBindings(subObj);
            }
        }

        /// <summary>
        /// Set focus on current object
        /// </summary>
        /// <param name="obj">The object for focusing</param>
        public static void SetFocus(this UIElement obj)
        {
            // Begin invoke for update visibility
            obj.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new System.Action(() => Keyboard.Focus(obj)));
        }
    }
}
