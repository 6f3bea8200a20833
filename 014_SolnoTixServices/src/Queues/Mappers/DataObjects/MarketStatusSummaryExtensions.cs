/*
 * Checks whether a MarketStatusSummary value, such as one cast from a raw integer, matches a
 * declared enum member.
 */
namespace SolnoTix.Services.Queues.Mappers.DataObjects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;

    public static class MarketStatusSummaryExtensions
    {
        /// <summary>
        /// The enum's value array is fetched once, and each Contains call walks it through the lazy
        /// Cast.
        /// </summary>
        private static readonly IEnumerable<int> Statuses = typeof(MarketStatusSummary).GetEnumValues().Cast<int>();

        public static bool IsExists(this MarketStatusSummary marketStatusSummary)
        {
            return Statuses.Contains((int)marketStatusSummary);
        }
    }
}
