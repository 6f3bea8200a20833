/*
 * Attached property that closes a window whenever its value changes, for example from a binding or
 * SetDialogResult. The window is reached through dynamic dispatch.
 */
using System.Windows;
using System.Windows.Interop;

namespace SolnoTix.Controls.Behaviors
{
    public static class DialogCloseBehavior
    {
        public static readonly DependencyProperty DialogResultProperty =
            DependencyProperty.RegisterAttached(
                "DialogResult", typeof(bool?),
                typeof(DialogCloseBehavior),
                new PropertyMetadata(DialogResultChanged));

        static void DialogResultChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            dynamic window = d;
            // WPF accepts DialogResult only on a modally shown window, so the value is copied only
            // in a modal state. Otherwise the window is just closed.
            if (ComponentDispatcher.IsThreadModal)
                window.DialogResult = e.NewValue as bool?;
            window.Close();
        }

        public static void SetDialogResult(DependencyObject target, bool? value)
        {
            target.SetValue(DialogResultProperty, value);
        }
    }
}
