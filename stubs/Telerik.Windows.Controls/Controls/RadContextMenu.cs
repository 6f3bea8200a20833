// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the context menu.
namespace Telerik.Windows.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Telerik.Windows;

    /// <summary>
    /// A context menu that knows the element it was opened on; set on elements through the ContextMenu attached property.
    /// </summary>
    public class RadContextMenu : ContextMenu
    {
        /// <summary>
        /// The context menu attached to an element.
        /// </summary>
        public static readonly DependencyProperty ContextMenuProperty = DependencyProperty.RegisterAttached("ContextMenu", typeof(RadContextMenu), typeof(RadContextMenu), new PropertyMetadata(null, OnContextMenuChanged));

        /// <summary>
        /// Raised before the menu opens.
        /// </summary>
        public event EventHandler<RadRoutedEventArgs> Opening;

        /// <summary>
        /// The context menu attached to an element.
        /// </summary>
        public static RadContextMenu GetContextMenu(DependencyObject element) => (RadContextMenu)element.GetValue(ContextMenuProperty);

        /// <summary>
        /// Attaches a context menu to an element.
        /// </summary>
        public static void SetContextMenu(DependencyObject element, RadContextMenu value) => element.SetValue(ContextMenuProperty, value);

        /// <summary>
        /// The element under the mouse when the menu opened, or its nearest ancestor of type T.
        /// </summary>
        public T GetClickedElement<T>() where T : DependencyObject
        {
            var element = this.ClickedElement;
            return element as T ?? element?.ParentOfType<T>();
        }

        private DependencyObject ClickedElement { get; set; }

        /// <summary>
        /// Remembers the element clicked and raises Opening before the menu opens.
        /// </summary>
        protected override void OnOpened(RoutedEventArgs e)
        {
            this.ClickedElement = Mouse.DirectlyOver as DependencyObject ?? this.PlacementTarget;
            this.Opening?.Invoke(this, new RadRoutedEventArgs(e.RoutedEvent, this));
            base.OnOpened(e);
        }

        private static void OnContextMenuChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FrameworkElement element)
            {
                element.ContextMenu = (ContextMenu)e.NewValue;
            }
        }
    }
}
