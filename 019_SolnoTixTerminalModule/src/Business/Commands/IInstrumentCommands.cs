/*
 * Groups the commands offered for an instrument: open chart, open news, add to watchlists, show
 * info and add alert. The chart, news and alert commands take MarketOrderParameters, the watchlist
 * and info commands an InstrumentViewModel, and two flags report whether news and alerts are
 * available.
 */
using GALVENO.UI.Interfaces;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.ViewModels;

namespace SolnoTix.TerminalModule.Business.Commands
{
    public interface IInstrumentCommands
    {
        bool CanOpenNews { get; }
        bool CanShowAlerts { get; }
        IDelegateCommand<MarketOrderParameters> OpenChartCommand { get; }
        IDelegateCommand<MarketOrderParameters> OpenNewsCommand { get; }
        IDelegateCommand<InstrumentViewModel> OpenWatchlistsToAddCommand { get; }
        IDelegateCommand<InstrumentViewModel> ShowInfoCommand { get; }
        IDelegateCommand<MarketOrderParameters> AddAlertCommand { get; }
    }
}
