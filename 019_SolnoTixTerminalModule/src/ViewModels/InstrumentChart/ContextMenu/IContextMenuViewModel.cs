/*
 * Chart context menu model: Init passes in a menu context and the terminal chart model, ChartModel
 * exposes that model, and Clear is a separate reset call.
 */
using SolnoTix.Charts.ContextMenus;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu
{
    public interface IContextMenuViewModel
    {
        void Init(IMenuContext context, ITerminalChartViewModel model);
        ITerminalChartViewModel ChartModel { get; }
        void Clear();
    }
}
