/*
 * Declares an indexer that returns a Currency for an integer currency id.
 */
using SolnoTix;

namespace SolnoTix.Services.Portfolio
{
    public interface ICurrencyService
    {
        Currency this[int currencyId] { get; } 
    }
}
