/*
 * Market-level row data source for a position that combines several trades in one market. On each
 * refresh it looks up the market's associated stop and limit orders through the portfolio service,
 * has the object factory turn them into view models, and copies their values and descriptions onto
 * the row. Its edit command amends the amalgamated position for the row's market.
 */
using System.Windows;
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using SolnoTix;
using SolnoTix.Interfaces;
using SolnoTix.Models;
using GALVENO.UI.Commands;
using SolnoTix.Services.Analytics;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Portfolio;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using SolnoTix.TerminalModule.Business.Analytics;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.Services.DataObjects;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.Business.Alerts;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources
{
    public class AssociatedOrdersMarketDataSource : MarketDataSource
    {
        private readonly IPortfolioService _portfolioService;

        public AssociatedOrdersMarketDataSource(ILocalizationRegistry localizationRegistry, IDataFormatter dataFormatter,
            ITradingService tradingService, IDataRow row, IOrderCommands orderCommands,
            IInstrumentService instrumentService, IAlertCommands alertCommands, IPortfolioService portfolioService,
            IObjectFactory objectFactory, ITradingCalculationsService tradingCalculationsService, IPropertyRegistry propertyRegistry)
                : base(localizationRegistry, dataFormatter, tradingService, row, orderCommands, instrumentService,
                        alertCommands, objectFactory, tradingCalculationsService, propertyRegistry)
        {
            _portfolioService = portfolioService;
            // The command reads Market only when it is executed or queried, so Market must be set
            // before the grid evaluates it; the analytics wrapper tags the deal ticket as opened
            // from open positions.
            Row.EditPositionCommand = new DelegateCommandEx(OnEditPositionCommand, CanEditPositionCommand)
                .WithAnalytics(new DealTicketOpenAnalytics(Origin.ReTradeFromOpenPositions));
        }

        public override void UpdateRow()
        {
            base.UpdateRow();
            Row.IsStopsAndLimitsVisible = true;

            var associatedOrders = _portfolioService.FindAssociatedOrders(Market.MarketId);

            // With no associated orders, the stop and limit fields keep whatever values they
            // already had.
            if (associatedOrders == null)
                return;

            PositionAttachedOrderViewModel stop;
            PositionAttachedOrderViewModel limit;

            ObjectFactory.CreateAssociatedOrders(associatedOrders, Market, out stop, out limit);

            // Either output may be null; a missing stop or limit leaves its row fields unchanged
            // rather than cleared.
            if (stop != null)
            {
                Row.StopValue = stop.StopValue;
                Row.StopPrompt = stop.Description;
            }

            if (limit != null)
            {
                Row.LimitValue = limit.LimitValue;
                Row.LimitPrompt = limit.Description;
            }
        }

        private bool CanEditPositionCommand()
        {
            return OrderCommands.AmendAmalgamatedPositionCommand.CanExecute(Market.MarketId);
        }

        private void OnEditPositionCommand()
        {
            OrderCommands.AmendAmalgamatedPositionCommand.Execute(Market.MarketId);
        }
    }
}
