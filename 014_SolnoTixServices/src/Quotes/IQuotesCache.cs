/*
 * Exposes a concurrent dictionary of cached quotes keyed by an integer.
 */
using System.Collections.Concurrent;

namespace SolnoTix.Services.Quotes
{
    public interface IQuotesCache
    {
        ConcurrentDictionary<int, CachedQuote> QuotesDictionary { get; }
    }
}
