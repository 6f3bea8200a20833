// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the drag and drop manager, here on
// WPF's own drag and drop. A drag starts when the mouse moves far enough with the left button
// pressed on an element that has a DragInitialize handler.
namespace Telerik.Windows.DragDrop
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Attaches drag and drop handlers to elements.
    /// </summary>
    public static class DragDropManager
    {
        private static readonly Dictionary<(UIElement, RoutedEvent, Delegate), Delegate> Wrappers = new Dictionary<(UIElement, RoutedEvent, Delegate), Delegate>();

        private static readonly Dictionary<UIElement, List<EventHandler<DragDropCompletedEventArgs>>> Completed = new Dictionary<UIElement, List<EventHandler<DragDropCompletedEventArgs>>>();

        private static readonly DependencyProperty StartPointProperty = DependencyProperty.RegisterAttached("StartPoint", typeof(Point?), typeof(DragDropManager));

        /// <summary>
        /// Handles drags over the element.
        /// </summary>
        public static void AddDragOverHandler(UIElement element, EventHandler<DragEventArgs> handler) => AddDrag(element, UIElement.DragOverEvent, handler);

        /// <summary>
        /// Stops handling drags over the element.
        /// </summary>
        public static void RemoveDragOverHandler(UIElement element, EventHandler<DragEventArgs> handler) => Remove(element, UIElement.DragOverEvent, handler);

        /// <summary>
        /// Handles drops on the element.
        /// </summary>
        public static void AddDropHandler(UIElement element, EventHandler<DragEventArgs> handler) => AddDrag(element, UIElement.DropEvent, handler);

        /// <summary>
        /// Stops handling drops on the element.
        /// </summary>
        public static void RemoveDropHandler(UIElement element, EventHandler<DragEventArgs> handler) => Remove(element, UIElement.DropEvent, handler);

        /// <summary>
        /// Handles drags leaving the element.
        /// </summary>
        public static void AddDragLeaveHandler(UIElement element, EventHandler<DragEventArgs> handler) => AddDrag(element, UIElement.DragLeaveEvent, handler);

        /// <summary>
        /// Stops handling drags leaving the element.
        /// </summary>
        public static void RemoveDragLeaveHandler(UIElement element, EventHandler<DragEventArgs> handler) => Remove(element, UIElement.DragLeaveEvent, handler);

        /// <summary>
        /// Lets the element set the cursor while it is dragged.
        /// </summary>
        public static void AddGiveFeedbackHandler(UIElement element, EventHandler<GiveFeedbackEventArgs> handler)
        {
            GiveFeedbackEventHandler wrapper = (s, e) => handler(s, new GiveFeedbackEventArgs(e));
            Add(element, UIElement.GiveFeedbackEvent, handler, wrapper);
        }

        /// <summary>
        /// Stops the element's cursor feedback.
        /// </summary>
        public static void RemoveGiveFeedbackHandler(UIElement element, EventHandler<GiveFeedbackEventArgs> handler) => Remove(element, UIElement.GiveFeedbackEvent, handler);

        /// <summary>
        /// Starts drags from the element: the handler sets the payload.
        /// </summary>
        public static void AddDragInitializeHandler(UIElement element, EventHandler<DragInitializeEventArgs> handler)
        {
            MouseButtonEventHandler down = (s, e) => element.SetValue(StartPointProperty, e.GetPosition(element));
            MouseEventHandler move = (s, e) => StartDrag(element, e, handler);
            Add(element, UIElement.PreviewMouseLeftButtonDownEvent, handler, down);
            Add(element, UIElement.PreviewMouseMoveEvent, handler, move);
        }

        /// <summary>
        /// Stops starting drags from the element.
        /// </summary>
        public static void RemoveDragInitializeHandler(UIElement element, EventHandler<DragInitializeEventArgs> handler)
        {
            Remove(element, UIElement.PreviewMouseLeftButtonDownEvent, handler);
            Remove(element, UIElement.PreviewMouseMoveEvent, handler);
        }

        /// <summary>
        /// Handles the end of drags started from the element.
        /// </summary>
        public static void AddDragDropCompletedHandler(UIElement element, EventHandler<DragDropCompletedEventArgs> handler)
        {
            if (!Completed.TryGetValue(element, out var handlers))
            {
                Completed[element] = handlers = new List<EventHandler<DragDropCompletedEventArgs>>();
            }

            handlers.Add(handler);
        }

        /// <summary>
        /// Stops handling the end of drags started from the element.
        /// </summary>
        public static void RemoveDragDropCompletedHandler(UIElement element, EventHandler<DragDropCompletedEventArgs> handler)
        {
            if (Completed.TryGetValue(element, out var handlers))
            {
                handlers.Remove(handler);
            }
        }

        private static void StartDrag(UIElement element, MouseEventArgs e, EventHandler<DragInitializeEventArgs> handler)
        {
            var start = (Point?)element.GetValue(StartPointProperty);
            if (e.LeftButton != MouseButtonState.Pressed || start == null)
            {
                return;
            }

            var moved = e.GetPosition(element) - start.Value;
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }

            element.SetValue(StartPointProperty, null);
            var args = new DragInitializeEventArgs(e.OriginalSource, start.Value);
            handler(element, args);
            if (args.Data == null)
            {
                return;
            }

            var effects = System.Windows.DragDrop.DoDragDrop(element, args.Data, args.AllowedEffects);
            if (Completed.TryGetValue(element, out var handlers))
            {
                var completed = new DragDropCompletedEventArgs(args.Data, effects);
                foreach (var completedHandler in handlers.ToArray())
                {
                    completedHandler(element, completed);
                }
            }
        }

        private static void AddDrag(UIElement element, RoutedEvent routedEvent, EventHandler<DragEventArgs> handler)
        {
            element.AllowDrop = true;
            System.Windows.DragEventHandler wrapper = (s, e) => handler(s, new DragEventArgs(e));
            Add(element, routedEvent, handler, wrapper);
        }

        private static void Add(UIElement element, RoutedEvent routedEvent, Delegate handler, Delegate wrapper)
        {
            Wrappers[(element, routedEvent, handler)] = wrapper;
            element.AddHandler(routedEvent, wrapper, true);
        }

        private static void Remove(UIElement element, RoutedEvent routedEvent, Delegate handler)
        {
            if (Wrappers.TryGetValue((element, routedEvent, handler), out var wrapper))
            {
                Wrappers.Remove((element, routedEvent, handler));
                element.RemoveHandler(routedEvent, wrapper);
            }
        }
    }
}
