// Stand-in for Prism.Wpf: Prism.Regions.IRegionNavigationContentLoader.
namespace Prism.Regions
{
    /// <summary>
    /// The region navigation content loader. The bootstrapper registers it; no part navigates a region, so
    /// it has no members here.
    /// </summary>
    public interface IRegionNavigationContentLoader
    {
    }
}
