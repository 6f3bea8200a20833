/*
 * Builds a context menu view model for a given chart resource type.
 */
namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu
{
    public interface IContextMenuViewModelFactory
    {
        IContextMenuViewModel Build(ContextMenuResourceType type);
    }
}
