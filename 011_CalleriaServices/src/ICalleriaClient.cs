using System.Threading.Tasks;
using Calleria.Services.NewsServiceReference;

namespace Calleria.Services
{
    /// <summary>
    /// Asynchronous client of the news service.
    /// </summary>
    public interface ICalleriaClient
    {
        /// <summary>
        /// The newest headlines that pass all the filters, at most maxCount.
        /// </summary>
        Task<HeadlineMLTypeHL[]> GetNewsAsync(int maxCount, Filter[] filters);

        /// <summary>
        /// The story with its text.
        /// </summary>
        Task<HeadlineMLTypeHL> GetNewsDetailAsync(string storyId);
    }
}
