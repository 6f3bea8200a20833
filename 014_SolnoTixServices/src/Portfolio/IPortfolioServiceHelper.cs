/*
 * Extension that groups order details by MarketId, giving a dictionary from each market id to an
 * array of its items in input order.
 */
using System.Collections.Generic;
using System.Linq;

using SolnoTix.Interfaces;

namespace SolnoTix.Services.Portfolio
{
    public static class IPortfolioServiceHelper
    {
        public static Dictionary<int, T[]> ToMarketDictionary<T>(this IEnumerable<T> items) where T : IBasicOrderDetails
        {
            return items.GroupBy(e => e.MarketId).ToDictionary(e => e.Key, e => e.ToArray());
        }
    }
}
