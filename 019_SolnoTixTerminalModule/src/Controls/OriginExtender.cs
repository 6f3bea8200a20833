/*
 * Declares two attached properties, Origin and ContextMenuOrigin, each with the static Get and Set
 * pair that XAML needs to set them on any element. Both default to Origin.Unknown. No change
 * callbacks are registered, so other code reads the values on demand.
 */
using System.Windows;
using SolnoTix.Services.Origins;

namespace SolnoTix.TerminalModule.Controls
{
    public static class OriginExtender
    {
        public static void SetOrigin(DependencyObject element, Origin value)
        {
            element.SetValue(OriginProperty, value);
        }
        public static Origin GetOrigin(DependencyObject element) 
        {
            return (Origin)element.GetValue(OriginProperty);
        }
        /// <summary>
        /// Unknown is returned for any element where Origin was never set.
        /// </summary>
        public static readonly DependencyProperty OriginProperty =
            DependencyProperty.RegisterAttached("Origin", typeof(Origin), typeof(OriginExtender),
                new UIPropertyMetadata(Origin.Unknown));


        public static void SetContextMenuOrigin(DependencyObject element, Origin value)
        {
            element.SetValue(ContextMenuOriginProperty, value);
        }

        public static Origin GetContextMenuOrigin(DependencyObject element)
        {
            return (Origin)element.GetValue(ContextMenuOriginProperty);
        }

        public static readonly DependencyProperty ContextMenuOriginProperty =
            DependencyProperty.RegisterAttached("ContextMenuOrigin", typeof(Origin), typeof(OriginExtender),
                new UIPropertyMetadata(Origin.Unknown));
    }
}
