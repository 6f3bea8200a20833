// Stand-in for Prism.Wpf: Prism.Regions.RegionNavigationJournal.
namespace Prism.Regions
{
    /// <summary>
    /// The region navigation journal the bootstrapper registers; no part navigates a region, so it
    /// has no members here.
    /// </summary>
    public class RegionNavigationJournal : IRegionNavigationJournal
    {
    }
}
