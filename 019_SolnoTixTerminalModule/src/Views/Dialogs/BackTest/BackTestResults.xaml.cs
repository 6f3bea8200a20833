/*
 * Code-behind for the equity curve control, which also defines an attached integer property,
 * MajorTickInterval. Markup can use that property to set the major tick interval of a Telerik
 * categorical axis through the dependency property system, with 1 as its default value.
 */
using System.Windows;
using System.Windows.Controls;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace SolnoTix.TerminalModule.Views.Dialogs.BackTest
{
	/// <summary>
	/// Interaction logic for EquityCurveControl.xaml
	/// </summary>
	public partial class EquityCurveControl
	{
		#region Dependency properties definition

		public static readonly DependencyProperty MajorTickIntervalProperty =
			DependencyProperty.RegisterAttached(
			"MajorTickInterval", typeof(int), typeof(EquityCurveControl),
			new UIPropertyMetadata(1, OnMajorTickIntervalChanged));

		public static void SetMajorTickInterval(DependencyObject obj, int value)
		{
			obj.SetValue(MajorTickIntervalProperty, value);
		}

		#endregion

		public static int GetMajorTickInterval(DependencyObject obj)
		{
			return (int)obj.GetValue(MajorTickIntervalProperty);
		}

		/// <summary>
		/// Only a CategoricalAxis target is updated; on any other element the value is stored but
		/// does nothing. WPF does not raise this callback for the default of 1, so an axis keeps
		/// its own setting until the property is set explicitly.
		/// </summary>
		private static void OnMajorTickIntervalChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
		{
			var axis = target as CategoricalAxis;

			if (axis != null)
			{
				axis.MajorTickInterval = (int) args.NewValue;
			}
		}

		public EquityCurveControl()
		{
			InitializeComponent();
		}
	}
}
