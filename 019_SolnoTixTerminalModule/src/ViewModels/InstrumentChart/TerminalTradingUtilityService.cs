/*
 * Counts the open sell and buy positions on the current market by asking the portfolio service for
 * positions that match both the market id of Market and the direction. Once the service reference
 * has been released, both counts return 0.
 */
namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart
{
    using SolnoTix.Enums;

    using SolnoTix.Charts.Services;
    using SolnoTix.Services.Portfolio;
    using SolnoTix.Services.Portfolio.Positions;

    public class TerminalTradingUtilityService : TradingUtilityService
    {
        private IPortfolioService _portfolioService;

        public TerminalTradingUtilityService(IPortfolioService portfolioService)
        {
            this._portfolioService = portfolioService;
        }

        public override int GetSellPositionCount()
        {
            // After Dispose(true) the service field is null, so the ?? turns the missing service
            // into a count of 0 instead of an exception.
            return this._portfolioService?.CountPositions(p => p.MarketId == this.Market?.MarketId && p.Direction == OrderDirection.Sell) ?? 0;
        }

        public override int GetBuyPositionCount()
        {
            return this._portfolioService?.CountPositions(p => p.MarketId == this.Market?.MarketId && p.Direction == OrderDirection.Buy) ?? 0;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (!disposing)
            {
                return;
            }

            // The reference is dropped only on explicit disposal. From then on both overrides
            // report 0.
            this._portfolioService = null;
        }
    }
}
