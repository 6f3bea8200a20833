/*
 * Extension helpers that compare, add, subtract and round prices for an IMarket. Comparisons round
 * both sides to PriceDecimalPlaces first, so values that differ only beyond those places compare
 * as equal. Arithmetic goes through the market's ToPoints and ToPrice, so sums and differences are
 * taken in points rather than as raw decimals.
 */
using IxneDor.Algo.Interfaces;
using IxneDor.Helpers;
using SolnoTix.Interfaces;
using SolnoTix.Models;
using System.Collections.Generic;
using System.Linq;
using Helpers = IxneDor.Helpers;

namespace SolnoTix
{
    public static class MarketExtensions
    {
        public static bool IsGreater(this IMarket market, decimal value1, decimal value2)
        {
            return value1.Round(market.PriceDecimalPlaces) > value2.Round(market.PriceDecimalPlaces);
        }

        public static bool IsLess(this IMarket market, decimal value1, decimal value2)
        {
            return value1.Round(market.PriceDecimalPlaces) < value2.Round(market.PriceDecimalPlaces);
        }

        /// <summary>
        /// With no arguments the points sum is zero and the result is ToPrice(0).
        /// </summary>
        public static decimal SumPrice(this IMarket market, params decimal[] args) =>
            market.ToPrice(args.Select(market.ToPoints).Sum());

        public static decimal SubtractPrice(this IMarket market, decimal price1, decimal price2) =>
            market.ToPrice(market.ToPoints(price1) - market.ToPoints(price2));

        /// <summary>
        /// The absolute value keeps the spread non-negative even when Bid is above Ask.
        /// </summary>
        public static decimal GetSpread(this IMarket market, ITick quote) =>
            System.Math.Abs(market.ToPrice(market.ToPoints(quote.Ask) - market.ToPoints(quote.Bid)));

        public static decimal GetSpreadInPoints(this IMarket market, ITick quote) =>
            System.Math.Abs(market.ToPoints(quote.Ask) - market.ToPoints(quote.Bid));

        public static decimal RoundPrice(this IMarket market, decimal price) =>
            price.Round(market.PriceDecimalPlaces);

        public static decimal? RoundPrice(this IMarket market, decimal? price) =>
            price?.Round(market.PriceDecimalPlaces);

        public static int[] GetIds(this IEnumerable<IMarketBaseInfo> markets) =>
            markets.Select(e => e.MarketId).ToArray();

        /// <summary>
        /// The BullBear getter falls back to Bull when the stored text does not parse, so IsUp is
        /// then true.
        /// </summary>
        public static bool IsUp(this KnockoutInfoDto knockoutInfo) =>
            knockoutInfo.BullBear == Enums.BullBear.Bull;
    }
}
