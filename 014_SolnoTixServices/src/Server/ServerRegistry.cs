/*
 * Holds the known servers and the current one, publishing ServerChangedEvent whenever the current
 * server is replaced. SetServerUrls lets settings override the URLs of the Live or Practice
 * server. Each URL that differs from the current one is probed with the server checker and taken
 * only if the probe succeeds. A new ServerInfo becomes current only when it differs from the old
 * one.
 */
using System.Threading.Tasks;
using SolnoTix.Services.Server.ServerChecker;
using SolnoTix.Services.Settings;
using Prism.Events;

namespace SolnoTix.Services.Server
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class ServerRegistry : IServerRegistry
    {
        private readonly IServerChecker _serverChecker;
        private readonly IEventAggregator _eventAggregator;
        private ServerInfo _currentServer;

        public IEnumerable<ServerInfo> AllServers { get; }

        public ServerInfo CurrentServer
        {
            get
            {
                return _currentServer;
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                // The check is by reference, so assigning an equal but distinct ServerInfo still
                // publishes; SetServerUrls avoids that with SameAs.
                if (_currentServer == value)
                {
                    return;
                }

                _currentServer = value;          

                _eventAggregator.GetEvent<ServerChangedEvent>().Publish(_currentServer);
            }
        }

        public ServerInfo GetLiveServer()
        {
	        return this.AllServers.FirstOrDefault(s => s.Name == ServerInfo.LiveAccountKey);
        }

        public ServerInfo GetPracticeServer()
        {
	        return this.AllServers.FirstOrDefault(s => s.Name == ServerInfo.PracticeAccountKey);
        }

        public ServerRegistry(IEventAggregator eventAggregator, IServerChecker serverChecker)
        {
            _eventAggregator = eventAggregator;
            _serverChecker = serverChecker;
            AllServers = ServerInfo.AllServers;
            // Starts on the first built-in server, the Live entry.
            _currentServer = AllServers.FirstOrDefault();
        }

        public async Task<bool> SetServerUrls(IServerSettings settings)
        {
            if (settings == null)
            {
                return false;
            }

            // Only the two built-in names accept URL overrides; any other current name returns
            // false with nothing changed.
            if (CurrentServer.Name != ServerInfo.LiveAccountKey && CurrentServer.Name != ServerInfo.PracticeAccountKey)
            {
                return false;
            }
            
            // A missing URL becomes empty, which differs from a set current URL; the checker
            // rejects empty input, so the current URL is kept.
            var tradingApiUrl = settings.Urls.TradingApiUrl ?? string.Empty;
            var dmaTradingApiUrl = settings.Urls.DmaTradingApiUrl ?? string.Empty;
            var lightApiUrl = settings.Urls.LightStreamerUrl ?? string.Empty;

            bool checkedTradingApi = false;
            bool checkedDmaApi = false;
            bool checkedStreamApi = false;
            
            // An unchanged URL is not probed and its flag stays false, which keeps the current
            // value.
            if (!tradingApiUrl.Equals(CurrentServer.RestApiUrl, StringComparison.CurrentCultureIgnoreCase))
            {
                checkedTradingApi = await _serverChecker.CheckServerAsync(tradingApiUrl);
            }

            if (!dmaTradingApiUrl.Equals(CurrentServer.DmaApiUrl, StringComparison.CurrentCultureIgnoreCase))
            {
	            checkedDmaApi = await _serverChecker.CheckServerAsync(dmaTradingApiUrl);
            }

            if (!lightApiUrl.Equals(CurrentServer.StreamingUrl, StringComparison.CurrentCultureIgnoreCase))
            {
	            checkedStreamApi = await _serverChecker.CheckServerAsync(lightApiUrl, true);
            }

			
			// Example: the trading URL changed and its probe passed, the DMA URL changed but its
			// probe failed, and streaming is unchanged. The result has the new trading URL and the
			// old DMA and streaming URLs.
			var serverSettings = new ServerInfo(CurrentServer.Name, checkedTradingApi ? tradingApiUrl : CurrentServer.RestApiUrl, checkedDmaApi ? dmaTradingApiUrl : CurrentServer.DmaApiUrl, checkedStreamApi ? lightApiUrl : CurrentServer.StreamingUrl)
			{
				ResetPasswordUrl = CurrentServer.ResetPasswordUrl
			};
			if (!ServerInfoEx.SameAs(CurrentServer, serverSettings))
            {
                CurrentServer = serverSettings;
            }
            
            // True means the settings were applied as far as the probes allowed, even when nothing
            // changed.
            return true;
        }
    }
}
