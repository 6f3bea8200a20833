// Stand-in for Prism.Wpf: Prism.Regions.RegionNavigationService.
namespace Prism.Regions
{
    /// <summary>
    /// The region navigation service the bootstrapper registers; no part navigates a region, so it
    /// has no members here.
    /// </summary>
    public class RegionNavigationService : IRegionNavigationService
    {
    }
}
