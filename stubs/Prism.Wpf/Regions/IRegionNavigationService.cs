// Stand-in for Prism.Wpf: Prism.Regions.IRegionNavigationService.
namespace Prism.Regions
{
    /// <summary>
    /// The region navigation service. The bootstrapper registers it; no part navigates a region, so
    /// it has no members here.
    /// </summary>
    public interface IRegionNavigationService
    {
    }
}
