/*
 * Sends one collection of hit parameters asynchronously and yields a byte array.
 */
using System.Collections.Specialized;
using System.Threading.Tasks;

namespace GoogleAnalytics.Services 
{
    public interface IGoogleAnalyticsClient
    {
		Task<byte[]> SendAnalyticsAsync(NameValueCollection collection);
    }
}
