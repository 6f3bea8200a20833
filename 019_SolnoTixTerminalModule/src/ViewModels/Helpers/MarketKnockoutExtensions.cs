/*
 * Builds a market name that includes a position's knockout level, taken from the first stop order
 * on the position that has one. It returns false with a null name when the market is not a
 * knockout market or no stop order carries a level.
 */
namespace SolnoTix.TerminalModule.ViewModels.Helpers
{
    using System.Linq;

    using SolnoTix.Services.DataObjects;
    using SolnoTix.Services.Portfolio.Positions;

    public static class MarketKnockoutExtensions
    {
        public static bool TrySetMarketNameWithKnockoutLevel(ApiMarketInformationDTO market, OpenPositionBase position, out string marketName)
        {
            if (market.IsKnockout)
            {
                var stopKnockoutLevel = position.StopOrders.Select(s => s.KnockoutLevel)
                    .FirstOrDefault(s => s.HasValue);

                if (stopKnockoutLevel.HasValue)
                {
                    marketName = market.GetMarketNameWithKnockoutLevel(stopKnockoutLevel.Value);
                    return true;
                }
            }

            marketName = null;
            return false;
        }
    }
}
