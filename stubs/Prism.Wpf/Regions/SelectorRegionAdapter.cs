// Stand-in for Prism.Wpf: Prism.Regions.SelectorRegionAdapter.
namespace Prism.Regions
{
    using System;
    using System.Windows.Controls.Primitives;

    /// <summary>
    /// Shows a region's views as the items of a Selector (a tab control, a list).
    /// </summary>
    public class SelectorRegionAdapter : RegionAdapterBase<Selector>
    {
        /// <summary>
        /// Creates the adapter.
        /// </summary>
        public SelectorRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory)
            : base(regionBehaviorFactory)
        {
        }

        /// <inheritdoc />
        protected override void Adapt(IRegion region, Selector regionTarget)
        {
            if (regionTarget.Items.Count > 0)
            {
                throw new InvalidOperationException("A Selector that hosts a region must have no items of its own.");
            }

            regionTarget.ItemsSource = region.Views;
        }
    }
}
