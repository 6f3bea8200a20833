// Stand-in for Prism.Wpf: Prism.Regions.IRegionNavigationJournalEntry.
namespace Prism.Regions
{
    /// <summary>
    /// The region navigation journal entry. The bootstrapper registers it; no part navigates a region, so
    /// it has no members here.
    /// </summary>
    public interface IRegionNavigationJournalEntry
    {
    }
}
