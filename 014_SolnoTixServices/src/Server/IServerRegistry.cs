/*
 * Declares the list of known servers, a settable current server, and lookups for the live and
 * practice servers. SetServerUrls updates server URLs from settings and returns a bool task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SolnoTix.Services.Settings;

namespace SolnoTix.Services.Server
{
    public interface IServerRegistry
    {
        IEnumerable<ServerInfo> AllServers { get; }
        ServerInfo CurrentServer { get; set; }
        ServerInfo GetLiveServer();
        ServerInfo GetPracticeServer();

        Task<bool> SetServerUrls(IServerSettings settings);
    }
}
