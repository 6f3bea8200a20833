/*
 * Binds the IsExpandable and IsExpanded properties of each loaded RadGridView row two-way to
 * properties of that row's DataContext, using the property paths set in the two string dependency
 * properties. OnAttached subscribes to the grid's RowLoaded and RowUnloaded events and OnDetaching
 * removes both handlers. Loaded rows get the bindings and unloaded rows have them cleared, so a
 * row only tracks its item while it is loaded.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Interactivity;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolnoTix.TerminalModule.Views.Behaviors
{
	public class IsExpandableBehavior : Behavior<RadGridView>
	{
		public static readonly DependencyProperty IsExpandableSourcePropertyNameProperty =
			DependencyProperty.Register(
				"IsExpandableSourcePropertyName",
				typeof(string),
				typeof(IsExpandableBehavior),
				new PropertyMetadata(null));

		public string IsExpandableSourcePropertyName
		{
			get { return (string)GetValue(IsExpandableSourcePropertyNameProperty); }
			set { SetValue(IsExpandableSourcePropertyNameProperty, value); }
		}

		public static readonly DependencyProperty IsExpandedSourcePropertyNameProperty =
			DependencyProperty.Register(
				"IsExpandedSourcePropertyName",
				typeof(string),
				typeof(IsExpandableBehavior),
				new PropertyMetadata(null));

		public string IsExpandedSourcePropertyName
		{
			get { return (string)GetValue(IsExpandedSourcePropertyNameProperty); }
			set { SetValue(IsExpandedSourcePropertyNameProperty, value); }
		}

		/// <summary>
		/// Rows that are not GridViewRow are skipped. Two-way mode means a user expanding or
		/// collapsing a row writes the new state back to the item's property.
		/// </summary>
		private void OnRowLoaded(object sender, RowLoadedEventArgs e)
		{
			var gridViewRow = e.Row as GridViewRow;
			if (gridViewRow == null)
				return;

			gridViewRow.SetBinding(
				GridViewRow.IsExpandableProperty,
				new Binding(IsExpandableSourcePropertyName) { Mode = BindingMode.TwoWay });
			gridViewRow.SetBinding(
				GridViewRow.IsExpandedProperty,
				new Binding(IsExpandedSourcePropertyName) { Mode = BindingMode.TwoWay });
		}

		/// <summary>
		/// Clearing both bindings when a row unloads detaches the row from the item it showed.
		/// </summary>
		private static void OnRowUnloaded(object sender, RowUnloadedEventArgs e)
		{
			var gridViewRow = e.Row as GridViewRow;
			if (gridViewRow == null)
				return;

			BindingOperations.ClearBinding(gridViewRow, GridViewRow.IsExpandableProperty);
			BindingOperations.ClearBinding(gridViewRow, GridViewRow.IsExpandedProperty);
		}

		protected override void OnAttached()
		{
			base.OnAttached();
			AssociatedObject.RowLoaded += OnRowLoaded;
			AssociatedObject.RowUnloaded += OnRowUnloaded;
		}

		protected override void OnDetaching()
		{
			base.OnDetaching();
			AssociatedObject.RowLoaded -= OnRowLoaded;
			AssociatedObject.RowUnloaded -= OnRowUnloaded;
		}
	}
}
