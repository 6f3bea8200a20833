/*
 * Extension methods that compare, combine and round prices at a market's precision. Comparisons
 * round both values to PriceDecimalPlaces first, so values that differ only beyond that precision
 * are neither greater nor less. Sums and differences convert each price to points, do the
 * arithmetic there, then convert back with ToPrice.
 */
using System;
using System.Linq;
using IxneDor.Helpers;

namespace SolnoTix.Interfaces
{
    public static class IMarketEx
    {
        public static bool IsGreater(this IMarket market, decimal value1, decimal value2)
        {
            return value1.Round(market.PriceDecimalPlaces) > value2.Round(market.PriceDecimalPlaces);
        }

        public static bool IsLess(this IMarket market, decimal value1, decimal value2)
        {
            return value1.Round(market.PriceDecimalPlaces) < value2.Round(market.PriceDecimalPlaces);
        }

        public static decimal SumPrice(this IMarket market, params decimal[] args)
        {
            // With no arguments the points sum is zero, so the result is whatever ToPrice gives
            // for zero.
            return market.ToPrice(args.Select(x => market.ToPoints(x)).Sum());
        }

        public static decimal SubstractPrice(this IMarket market, decimal price1, decimal price2)
        {
            return market.ToPrice(market.ToPoints(price1) - market.ToPoints(price2));
        }

        public static decimal GetSpread(this IMarket market, ITick quote)
        {
            // Math.Abs keeps the spread non-negative even when bid exceeds ask.
            return Math.Abs(market.ToPrice(market.ToPoints(quote.Ask) - market.ToPoints(quote.Bid)));                 
        }

        public static decimal GetSpreadInPoints(this IMarket market, ITick quote)
        {
            return Math.Abs(market.ToPoints(quote.Ask) - market.ToPoints(quote.Bid));
        }

        public static decimal RoundPrice(this IMarket market, decimal price)
        {
            return price.Round(market.PriceDecimalPlaces);
        }
    }
}
