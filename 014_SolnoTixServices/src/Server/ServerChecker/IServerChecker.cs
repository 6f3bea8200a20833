/*
 * Asynchronously checks a server URL, with an optional Lightstreamer flag that defaults to false.
 */
using System.Threading.Tasks;

namespace SolnoTix.Services.Server.ServerChecker
{
    public interface IServerChecker
    {
        Task<bool> CheckServerAsync(string url, bool isLightStreamer = false);
    }
}
