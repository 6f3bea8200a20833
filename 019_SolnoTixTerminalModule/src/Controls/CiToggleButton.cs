/*
 * A Telerik toggle button whose text color follows its checked state and whose checked and pressed
 * template parts share one configurable brush. Changing PressedColor repaints those parts.
 * Changing NormalBrush, ActiveBrush or IsChecked recomputes Foreground. Template parts are looked
 * up in OnApplyTemplate, so a PressedColor set earlier is applied there. The same method also
 * strips the two disabled states from the template's CommonStates group.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace SolnoTix.TerminalModule.Controls
{
	public class CiToggleButton : RadToggleButton
	{
		/// <summary>
		/// Paints both Background and BorderBrush of the CheckedVisual and OuterPressedBorder
		/// template parts. Once the template is applied, the default null is also written to them.
		/// </summary>
		public static readonly DependencyProperty PressedColorProperty = DependencyProperty.Register("PressedColor", typeof(Brush), typeof(CiToggleButton), new PropertyMetadata(null, OnPressedColorChanged));

		/// <summary>
		/// NormalBrush and ActiveBrush share one callback, so changing either one re-picks
		/// Foreground from the current IsChecked value.
		/// </summary>
		public static readonly DependencyProperty NormalBrushProperty = DependencyProperty.Register(
			"NormalBrush",
			typeof(Brush),
			typeof(CiToggleButton),
			new PropertyMetadata(null, OnBrushChanged));

		public static readonly DependencyProperty ActiveBrushProperty = DependencyProperty.Register(
			"ActiveBrush",
			typeof(Brush),
			typeof(CiToggleButton),
			new PropertyMetadata(null, OnBrushChanged));

		private Border _checkedVisual;

		private Border _outerPressedBorder;

		public Brush PressedColor
		{
			get { return (Brush)GetValue(PressedColorProperty); }
			set { SetValue(PressedColorProperty, value); }
		}

		public Brush NormalBrush
		{
			get { return (Brush)GetValue(NormalBrushProperty); }
			set { SetValue(NormalBrushProperty, value); }
		}

		public Brush ActiveBrush
		{
			get { return (Brush)GetValue(ActiveBrushProperty); }
			set { SetValue(ActiveBrushProperty, value); }
		}

		private static void OnPressedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as CiToggleButton)?.SetPressedColor();
		}

		private static void OnBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			(d as CiToggleButton)?.UpdateForeground();
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// A part missing from the template leaves its field null, and SetPressedColor then
			// skips it.
			_checkedVisual = GetTemplateChild("CheckedVisual") as Border;
			_outerPressedBorder = GetTemplateChild("OuterPressedBorder") as Border;
			SetPressedColor();

			// Visual state groups are attached to the template root, which is the control's first
			// visual child.
			FrameworkElement visualRoot = GetVisualChild(0) as FrameworkElement;
			if (visualRoot != null)
			{
				VisualStateGroup visualStateGroup =
					VisualStateManager.GetVisualStateGroups(visualRoot)
									  .OfType<VisualStateGroup>()
									  .FirstOrDefault(x => x.Name == "CommonStates");

				if (visualStateGroup != null)
				{
					// remove states that change button appearance after disabling
					foreach (VisualState visualState in
						visualStateGroup.States.OfType<VisualState>()
										.Where(x => x.Name == "Disabled" || x.Name == "DisabledChecked")
										.ToArray())
					{
						visualStateGroup.States.Remove(visualState);
					}
				}
			}
		}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);
			if (e.Property == IsCheckedProperty)
			{
				UpdateForeground();
			}
		}

		private void UpdateForeground()
		{
			// IsChecked is a nullable bool, so the indeterminate state (null) counts as unchecked
			// and gets NormalBrush.
			Foreground = IsChecked == true ? ActiveBrush : NormalBrush;
		}

		private void SetPressedColor()
		{
			if (_checkedVisual != null)
			{
				_checkedVisual.Background = PressedColor;
				_checkedVisual.BorderBrush = PressedColor;
			}
			if (_outerPressedBorder != null)
			{
				_outerPressedBorder.Background = PressedColor;
				_outerPressedBorder.BorderBrush = PressedColor;
			}		
		}

	}
}
