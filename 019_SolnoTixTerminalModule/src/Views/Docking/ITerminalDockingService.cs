/*
 * Docking service for terminal charts. It returns the chart view models and the active chart
 * model, and checks whether closing is allowed for a message key. Charts open either from a
 * history item or by market id and name, with an optional KPI ticket.
 */
using GALVENO.UI.Interfaces;
using SolnoTix.Charts.Services.ChartHistory;
using SolnoTix.Services.Origins;
using SolnoTix.TerminalModule.ViewModels.InstrumentChart;

namespace SolnoTix.TerminalModule.Views.Docking
{
    public interface ITerminalDockingService : IDockingService
    {
        ITerminalChartViewModel[] GetCharts();

        void OpenChart(ChartHistoryItem historyItem, Origin origin, System.Guid? kpiTicket = null);

        InstrumentChartViewModel GetActiveChartModel();

        bool CanClose(string messageKey);

        void OpenChart(int marketId, string marketName, Origin origin, System.Guid? kpiTicket = null);
    }
}
