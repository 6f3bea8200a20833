/*
 * Collects the commands that open the terminal's panels and tools, such as activity lists,
 * positions and orders, news, the economic calendar, workspaces, profiles and support forums. It
 * also exposes two read-only flags for binding. Every command is parameterless except
 * ShowPanelCommand.
 */
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;

namespace SolnoTix.TerminalModule.Business.Commands
{
    public interface IViewCommands
    {
        bool IsGettingStartedVisible { get; }
        bool IsLoggedIn { get; }

        IDelegateCommand TechnicalSupportForumsCommand { get; }
        IDelegateCommand ExcelBackTestCommand { get; }
        IDelegateCommand TechnicalCommand { get; }
        IDelegateCommand FundamentalCommand { get; }
        IDelegateCommand CalleriaInsiderCommand { get; }
        IDelegateCommand AlertsActivityCommand { get; }
        IDelegateCommand TradingActivityCommand { get; }
        IDelegateCommand AlertListCommand { get; }
        IDelegateCommand OpenTradingSystemAlertsCommand { get; }
        IDelegateCommand OpenSearchForMarketCommand { get; }
        IDelegateCommand OpenDataInspectionCommand { get; }
        /// <summary>
        /// Takes the panel kind as its argument, so one command can open any ViewType without
        /// needing a dedicated property for each panel.
        /// </summary>
        IDelegateCommand<ViewType> ShowPanelCommand { get; }
        IDelegateCommand TradeHistoryCommand { get; }
        IDelegateCommand ClosedOrdersCommand { get; }
        IDelegateCommand OpenPositionsCommand { get; }
        IDelegateCommand PendingOrdersCommand { get; }
        IDelegateCommand OpenPopularMarketsCommand { get; }
        IDelegateCommand AccountInformationCommand { get; }
        IDelegateCommand DevStudioCommand { get; }
        IDelegateCommand ManageWorkspacesCommand { get; }
        IDelegateCommand OpenProfileManagerCommand { get; }
        IDelegateCommand OpenPriceReportCommand { get; }
        IDelegateCommand ShowNewsCommand { get; }
        IDelegateCommand EconomicCalendarCommand { get; }
        IDelegateCommand GettingStartedCommand { get; }
    }
}
