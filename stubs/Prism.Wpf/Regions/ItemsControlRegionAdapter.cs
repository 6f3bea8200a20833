// Stand-in for Prism.Wpf: Prism.Regions.ItemsControlRegionAdapter.
namespace Prism.Regions
{
    using System;
    using System.Windows.Controls;

    /// <summary>
    /// Shows a region's views as the items of an ItemsControl.
    /// </summary>
    public class ItemsControlRegionAdapter : RegionAdapterBase<ItemsControl>
    {
        /// <summary>
        /// Creates the adapter.
        /// </summary>
        public ItemsControlRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory)
            : base(regionBehaviorFactory)
        {
        }

        /// <inheritdoc />
        protected override void Adapt(IRegion region, ItemsControl regionTarget)
        {
            if (regionTarget.Items.Count > 0)
            {
                throw new InvalidOperationException("An ItemsControl that hosts a region must have no items of its own.");
            }

            regionTarget.ItemsSource = region.Views;
        }
    }
}
