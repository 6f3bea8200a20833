/*
 * When IsScrollEnabled is true, watches the grid's Items collection. On each change it scrolls the
 * last newly added item into view and selects that item's row once the scroll finishes.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Interactivity;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace SolnoTix.TerminalModule.Views.Behaviors
{
	public class ScrollToAddedItemBehavior : Behavior<RadGridView>
	{
		public static readonly DependencyProperty IsScrollEnabledProperty =
			DependencyProperty.Register("IsScrollEnabled", typeof(bool), typeof(ScrollToAddedItemBehavior), new PropertyMetadata(false));

		public bool IsScrollEnabled
		{
			get { return (bool)GetValue(IsScrollEnabledProperty); }
			set { SetValue(IsScrollEnabledProperty, value); }
		}

		protected override void OnAttached()
		{
			AssociatedObject.Items.CollectionChanged += ItemsCollectionChanged;
			base.OnAttached();
		}

		protected override void OnDetaching()
		{
			AssociatedObject.Items.CollectionChanged -= ItemsCollectionChanged;
			base.OnDetaching();
		}

		private void ItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// The property defaults to false, so the behavior does nothing until it is enabled.
			if (!IsScrollEnabled)
				return;

			var item = GetLastItem(e);
			if (item == null)
				return;

			// OnScrolled runs as the callback once the scroll completes.
			AssociatedObject.ScrollIntoViewAsync(item, OnScrolled);
		}

		private static void OnScrolled(FrameworkElement element)
		{
			var gridViewRow = element as GridViewRow;
			if (gridViewRow != null)
				gridViewRow.IsSelected = true;
		}

		/// <summary>
		/// Walks NewItems from the end and returns the first item that is not also in OldItems. For
		/// example, adding [A, B] returns B, while an event listing A in both NewItems and OldItems
		/// returns null, so nothing scrolls.
		/// </summary>
		private static object GetLastItem(NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems == null)
				return null;

			for (var i = e.NewItems.Count - 1; i >= 0; i--)
			{
				var item = e.NewItems[i];
				if (e.OldItems == null || !e.OldItems.Contains(item))
					return item;
			}

			return null;
		}
	}
}
