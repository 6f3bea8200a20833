/*
 * Declares async building of one general news filter and of an array of filters for one market.
 */
using System.Threading.Tasks;
using Calleria.Services.NewsServiceReference;

namespace SolnoTix.Services.News
{
    public interface INewsFilterBuilder
    {
        Task<Filter> BuildNewsFilter();
        Task<Filter[]> BuildMarketNewsFilters(int marketId);
    }
}
