/*
 * Extension methods for WPF dependency objects: a XAML round-trip clone, a localization binding, a
 * design-mode check, and searches down and up the visual tree. IsValid and UpdateBindings share
 * the same walk: first the data-bound local properties of the object, then each logical child in
 * turn. SetFocus defers keyboard focus through the dispatcher instead of setting it at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml;

namespace SolnoTix.Controls.Helpers
{
    public static class DependencyObjectHelper
    {
        /// <summary>
        /// Return copy of object
        /// </summary>
        public static DependencyObject Clone(this DependencyObject obj)
        {
            // Serializes to a XAML string and parses it back, so the result is a newly built
            // object graph; only what XamlWriter writes out is carried over.
            var xamlString = XamlWriter.Save(obj);
            var xmlReader = XmlReader.Create(new StringReader(xamlString));
            
            return (DependencyObject) XamlReader.Load(xmlReader);
        }

        public static void SetLocalization(this FrameworkElement obj, DependencyProperty property, string key)
        {
            // Binds to the path "Resources.<key>" on the application resource named
            // "Localization"; for example, key "Title" gives the path Resources.Title. OneWay
            // means the target never writes back to the source.
            obj.SetBinding(property,
                           new Binding("Resources." + key)
                               {Mode = BindingMode.OneWay, Source = Application.Current.Resources["Localization"]});
        }

        public static bool IsDesignMode(this DependencyObject obj)
        {
            return DesignerProperties.GetIsInDesignMode(obj);
        }

        /// <summary>
        /// Returns all visual descendants of the given type.
        /// </summary>
        public static IEnumerable<T> FindChildren<T>(this DependencyObject depObj) where T : DependencyObject
        {
            // Depth-first pre-order: each child is yielded before its own descendants, and
            // siblings come in index order. A null root yields nothing.
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                        yield return (T) child;

                    foreach (T childOfChild in FindChildren<T>(child))
                        yield return childOfChild;
                }
            }
        }

        /// <summary>
        /// Walks up visual parents and returns the first that is T or derives from T, or item
        /// itself if it already is T. It returns null at the root, at a ContentElement (which is
        /// not a Visual and has no visual parent to ask for), or when the parent is stopAt or a
        /// subclass of it. Because the stopAt test runs before the T test, a parent that matches
        /// both yields null.
        /// </summary>
        public static T FindParent<T>(this DependencyObject item, Type stopAt) where T : class
        {
            if (item is T)
                return item as T;

            if (item is ContentElement)
                return null;

            DependencyObject parent = VisualTreeHelper.GetParent(item);
            if (parent == null)
                return null;

            Type parentType = parent.GetType();

            if (stopAt != null)
            {
                if (parentType.IsSubclassOf(stopAt) || parentType == stopAt)
                    return null;
            }

            if (!parentType.IsSubclassOf(typeof (T)) && !(parentType == typeof (T)))
                return FindParent<T>(parent, stopAt);

            return parent as T;
        }

        /// <summary>
        /// Same upward walk with no stop type and no ContentElement guard.
        /// </summary>
        public static T FindParent<T>(this DependencyObject item) where T : class
        {
            if (item is T)
                return item as T;

            DependencyObject parent = VisualTreeHelper.GetParent(item);
            if (parent == null)
                return null;

            Type parentType = parent.GetType();

            if (!parentType.IsSubclassOf(typeof (T)) && !(parentType == typeof(T)))
                return FindParent<T>(parent);

            return parent as T;
        }

        /// <summary>
        /// An object counts as valid when none of its bound local properties has a binding error
        /// and every logical child is valid; All stops at the first invalid child.
        /// </summary>
        public static bool IsValid(this DependencyObject obj)
        {
            // Only properties with a local value are enumerated, so bindings applied by styles are
            // not checked.
            var localValueEnumerator = obj.GetLocalValueEnumerator();
            while (localValueEnumerator.MoveNext())
            {
                LocalValueEntry entry = localValueEnumerator.Current;
                if (!BindingOperations.IsDataBound(obj, entry.Property))
                    continue;

                BindingExpression bindingExpression = BindingOperations.GetBindingExpression(obj, entry.Property);
                if (bindingExpression != null && bindingExpression.HasError)
                    return false;
            }

            return LogicalTreeHelper.GetChildren(obj).OfType<DependencyObject>().All(IsValid);
        }

        /// <summary>
        /// Pushes each bound local property's current target value to its source, then repeats for
        /// every logical child. This is what commits bindings whose source is otherwise updated
        /// only on explicit request.
        /// </summary>
        public static void UpdateBindings(this DependencyObject obj)
        {
            var localValueEnumerator = obj.GetLocalValueEnumerator();
            while (localValueEnumerator.MoveNext())
            {
                LocalValueEntry entry = localValueEnumerator.Current;
                if (!BindingOperations.IsDataBound(obj, entry.Property))
                    continue;

                BindingExpression bindingExpression = BindingOperations.GetBindingExpression(obj, entry.Property);
                if (bindingExpression != null)
                    bindingExpression.UpdateSource();
            }

            foreach (var child in LogicalTreeHelper.GetChildren(obj).OfType<DependencyObject>())
            {
                UpdateBindings(child);
            }
        }

        public static void SetFocus(this UIElement obj)
        {
            // Returns immediately; the focus call runs later at ContextIdle priority, after
            // pending layout and render work, so the element can take focus once it is shown.
            obj.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() => { Keyboard.Focus(obj); }));
        }
    }
}
