/*
 * Kinds of change to an entity: added, removed, changed, or state changed.
 */
namespace SolnoTix.UI.ViewModels.InstrumentChart.ChildModels
{
    public enum EntityAction
    {
        Added,
        Removed,
        Changed,
        StateChanged
    }
}
