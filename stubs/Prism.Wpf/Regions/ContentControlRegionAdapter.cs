// Stand-in for Prism.Wpf: Prism.Regions.ContentControlRegionAdapter.
namespace Prism.Regions
{
    using System.Linq;
    using System.Windows.Controls;

    /// <summary>
    /// Shows a region's first view as the content of a ContentControl.
    /// </summary>
    public class ContentControlRegionAdapter : RegionAdapterBase<ContentControl>
    {
        /// <summary>
        /// Creates the adapter.
        /// </summary>
        public ContentControlRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory)
            : base(regionBehaviorFactory)
        {
        }

        /// <inheritdoc />
        protected override void Adapt(IRegion region, ContentControl regionTarget)
        {
            regionTarget.Content = region.Views.FirstOrDefault();
            region.Views.CollectionChanged += (sender, e) => regionTarget.Content = region.Views.FirstOrDefault();
        }
    }
}
