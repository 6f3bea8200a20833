/*
 * Declares async news fetching capped by a result count, per-market news, story details by string
 * id, and a synchronous read flag that defaults to true.
 */
using System.Threading.Tasks;

namespace SolnoTix.Services.News
{
    public interface INewsService
    {
        Task<News[]> GetNewsAsync(int maxResults);
        Task<News[]> GetMarketNewsAsync(int marketId, int maxResults);
        Task<NewsDetail> GetNewsDetailsAsync(string storyId);
        void SetIsRead(string id, bool isRead = true);
    }
}
