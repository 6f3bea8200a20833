/*
 * Creates a context menu builder for a given context menu type.
 */
using SolnoTix.Charts.ContextMenus;

namespace SolnoTix.UI.ViewModels.InstrumentChart.ContextMenu
{
    public interface IContextMenuBuilderFactory
    {
        IContextMenuBuilder Create(ContextMenuType type);       
    }
}
