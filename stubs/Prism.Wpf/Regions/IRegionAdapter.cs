// Stand-in for Prism.Wpf: Prism.Regions.IRegionAdapter.
namespace Prism.Regions
{
    /// <summary>
    /// Makes a region for a host control and shows the region's views in it.
    /// </summary>
    public interface IRegionAdapter
    {
        /// <summary>
        /// Makes the region of the given name hosted by the control.
        /// </summary>
        IRegion Initialize(object regionTarget, string regionName);
    }
}
