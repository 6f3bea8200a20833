/*
 * A Border that draws a selection frame while IsChecked is true. Each change of IsChecked goes
 * through the static callback into UpdateSelection. When checked, that method sets the brush from
 * the application resource "ColorToggleImageBorder" and a border thickness and padding of 1; when
 * unchecked, it clears all three.
 */
namespace SolnoTix.Controls
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;

	public class IconBorder : Border
	{
		private const double ContentPadding = 1.0;

		private static readonly Thickness SelectionThickness = new Thickness(1.0);

		public static readonly DependencyProperty IsCheckedProperty =
			DependencyProperty.Register(nameof(IsChecked), typeof(bool), typeof(IconBorder), new PropertyMetadata(false, OnIsCheckedChanged));

		public bool IsChecked
		{
			get => (bool)GetValue(IsCheckedProperty);

			set => SetValue(IsCheckedProperty, value);
		}

		/// <summary>
		/// Runs only when the value actually changes, so a control left at the default false never
		/// calls UpdateSelection and keeps whatever border it was given.
		/// </summary>
		private static void OnIsCheckedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (d is IconBorder iconControl)
			{
				iconControl.UpdateSelection((bool)e.NewValue);
			}
		}

		private void UpdateSelection(bool newValue)
		{
			BorderBrush = newValue
				? (Brush)Application.Current.FindResource("ColorToggleImageBorder")
				: Brushes.Transparent;
			BorderThickness = newValue
				? SelectionThickness
				: new Thickness(0);
			Padding = new Thickness(newValue ? ContentPadding : 0);
		}
	}
}
