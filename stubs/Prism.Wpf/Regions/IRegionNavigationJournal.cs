// Stand-in for Prism.Wpf: Prism.Regions.IRegionNavigationJournal.
namespace Prism.Regions
{
    /// <summary>
    /// The region navigation journal. The bootstrapper registers it; no part navigates a region, so
    /// it has no members here.
    /// </summary>
    public interface IRegionNavigationJournal
    {
    }
}
