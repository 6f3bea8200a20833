// Stand-in for Prism.Wpf: Prism.Regions.RegionNavigationJournalEntry.
namespace Prism.Regions
{
    /// <summary>
    /// The region navigation journal entry the bootstrapper registers; no part navigates a region, so it
    /// has no members here.
    /// </summary>
    public class RegionNavigationJournalEntry : IRegionNavigationJournalEntry
    {
    }
}
