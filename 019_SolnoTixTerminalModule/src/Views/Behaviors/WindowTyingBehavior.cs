/*
 * Setting Attach to true on a Window pins the window to the bottom-right of the primary display's
 * work area. Each SizeChanged event moves the window so that its right and bottom edges line up
 * with the work area's width and height.
 */
using System.Windows;

namespace SolnoTix.TerminalModule.Views.Behaviors
{
	public static class WindowTyingBehavior
	{
		public static readonly DependencyProperty AttachProperty =
			DependencyProperty.RegisterAttached("Attach", typeof(bool), typeof(Window), new PropertyMetadata(OnAttach));

		public static void SetAttach(DependencyObject dependencyObject, bool value)
		{
			dependencyObject.SetValue(AttachProperty, value);
		}

		public static bool GetAttach(DependencyObject dependencyObject)
		{
			return (bool)dependencyObject.GetValue(AttachProperty);
		}

		private static void OnAttach(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var window = (Window)d;

			// A false value adds no handler.
			if (!(bool)e.NewValue)
				return;

			if (window != null)
				window.SizeChanged += WindowSizeChanged;
		}

		private static void WindowSizeChanged(object sender, RoutedEventArgs e)
		{
			var window = (Window)sender;

            // Example: with a 1920x1040 work area and a 400x300 window, Left becomes 1520 and Top
            // becomes 740. A window taller than the work area would get a negative Top, which is
            // raised to 0.
            window.Left = SystemParameters.WorkArea.Width - window.ActualWidth;
			window.Top = SystemParameters.WorkArea.Height - window.ActualHeight;

			if (window.Top < 0)
				window.Top = 0;
		}
	}
}
