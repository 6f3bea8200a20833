// Stand-in for Prism.Wpf: Prism.Regions.RegionNavigationContentLoader.
namespace Prism.Regions
{
    /// <summary>
    /// The region navigation content loader the bootstrapper registers; no part navigates a region, so it
    /// has no members here.
    /// </summary>
    public class RegionNavigationContentLoader : IRegionNavigationContentLoader
    {
    }
}
