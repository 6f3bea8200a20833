/*
 * Groups order details by MarketId into a dictionary of arrays, keeping each market's items in
 * input order; an empty input gives an empty dictionary.
 */
using SolnoTix.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace SolnoTix.Services.Portfolio
{
    public static class PortfolioServiceHelper
    {
        public static Dictionary<int, T[]> ToMarketDictionary<T>(this IEnumerable<T> items)
            where T : IBasicOrderDetails
        {
            return items.GroupBy(e => e.MarketId)
                .ToDictionary(e => e.Key, e => e.ToArray());
        }
    }
}
