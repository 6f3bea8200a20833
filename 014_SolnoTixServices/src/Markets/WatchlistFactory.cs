/*
 * Builds and fills the three built-in system watchlists: popular markets, crypto markets and all
 * markets. Their items are loaded from the markets service in response to server-settings,
 * session-status and client-account events, and each load publishes SystemWatchlistLoadedEvent
 * once it stores new items. Which lists are offered depends on the brand configuration and the
 * current server settings. The all-markets load carries a version counter so a response arriving
 * after a newer load or a Clear is discarded.
 */
using System.Linq;
using System.Threading.Tasks;
using IxneDor.Collections;
using IxneDor.Extensions;
using IxneDor.Interfaces.Localization;
using IxneDor.Tasks;
using GALVENO.Services.Localization;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Queues;
using SolnoTix.Services.SessionManagement;
using SolnoTix.Services.Settings;
using Prism.Events;

namespace SolnoTix.Services.Markets
{
    public class WatchlistFactory : IWatchlistFactory
    {
        public const int PopularMarketsWatchlistId = -1;
        public const int CryptoMarketsWatchlistId = -2;
        public const int AllMarketsWatchlistId = -3;

        internal const string PopularMarketsWatchlistKey = "MainMenu_View_DealingRates_PopularMarkets";
        internal const string CryptoMarketsWatchlistKey = "Watchlists_Cryptocurrency";
        internal const string AllMarketsWatchlistKey = "Watchlists_AllMarkets";

        private readonly ISession _session;
        private readonly IEventAggregator _eventAggregator;
        private readonly ILocalizationRegistry _localizationRegistry;
        private readonly IMarketsService _marketService;
        private readonly IBrandedApplication _application;
        private int _allMarketsLoadVersion;

        internal readonly Watchlist PopularMarketsWatchlist;
        internal readonly Watchlist CryptoMarketsWatchlist;
        internal readonly Watchlist AllMarketsWatchlist;

        public WatchlistFactory(IEventAggregator eventAggregator, ILocalizationRegistry localizationRegistry, IMarketsService marketService, ISession session, IBrandedApplication application)
        {
            _session = session;
            _eventAggregator = eventAggregator;
            _localizationRegistry = localizationRegistry;
            _marketService = marketService;
            _application = application;

            // Display orders sit at the top of the int range, ordering popular, then crypto, then
            // all markets by DisplayOrder.
            PopularMarketsWatchlist = CreateWatchlist(PopularMarketsWatchlistKey, PopularMarketsWatchlistId, int.MaxValue - 2);
            CryptoMarketsWatchlist = CreateWatchlist(CryptoMarketsWatchlistKey, CryptoMarketsWatchlistId, int.MaxValue - 1);
            AllMarketsWatchlist = CreateWatchlist(AllMarketsWatchlistKey, AllMarketsWatchlistId, int.MaxValue);

            // Server-settings changes reload all three lists, login and account changes reload
            // only all markets, and logout clears them.
            _eventAggregator.GetEvent<ServerSettingsChangedEvent>().SubscribeTask(OnServerSettingsChanged);
            _eventAggregator.GetEvent<SessionStatusChangedEvent>().SubscribeTask(OnSessionStatusChanged);
            _eventAggregator.GetEvent<ClientAccountChangedEvent>().SubscribeTask(OnClientAccountChanged);
        }

        public bool HasCryptoMarketsWatchlist
        {
            get
            {
                // Offered only on forex brands and only once server settings carry a crypto tag
                // id; missing settings yield false.
                if (_application.Configuration.IsForexBrand)
                {
                    return _session.ServerSettings?.CryptoMarketTagId != null;
                }
                return false;
            }
        }

        public bool HasAllMarketsWatchlist
        {
            get
            {
                if (_application.Configuration.IsForexBrand)
                {
                    // AllMarketsRequest must be exactly true; missing settings give false.
                    return _session.ServerSettings?.AllMarketsRequest == true;
                }
                return false;
            }
        }

        public Watchlist[] GetSystemWatchlists()
        {
            // Names are re-read from localization on every call, so the returned objects reflect
            // the current language.
            PopularMarketsWatchlist.Name = GetString(PopularMarketsWatchlistKey);
            CryptoMarketsWatchlist.Name = GetString(CryptoMarketsWatchlistKey);
            AllMarketsWatchlist.Name = GetString(AllMarketsWatchlistKey);

            var result = Enumerable.Empty<Watchlist>();

            // Popular markets comes first; all markets then crypto follow when enabled, which is
            // not the DisplayOrder sequence.
            result = result.Concat(PopularMarketsWatchlist);

            if (this.HasAllMarketsWatchlist)
            {
                result = result.Concat(AllMarketsWatchlist);
            }

            if (this.HasCryptoMarketsWatchlist)
            {
                result = result.Concat(CryptoMarketsWatchlist);
            }

            return result.ToArray();
        }

        public void Clear()
        {
            // Bumping the version makes any all-markets load still awaiting its response drop the
            // result.
            _allMarketsLoadVersion++;
            PopularMarketsWatchlist.Items = ArrayUtility<ApiClientAccountWatchlistItemDTO>.Empty;
            CryptoMarketsWatchlist.Items = ArrayUtility<ApiClientAccountWatchlistItemDTO>.Empty;
            AllMarketsWatchlist.Items = ArrayUtility<ApiClientAccountWatchlistItemDTO>.Empty;
        }

        private Task OnSessionStatusChanged(SessionStatusChangedEventArgs args)
        {
            // Other statuses leave the lists unchanged.
            switch (args.NewStatus)
            {
                case SessionStatus.LoggedOut:
                    Clear();
                    break;
                case SessionStatus.LoggedIn:
                    return LoadAllMarkets();
            }

            return TaskHelper.CompletedTask;
        }

        private Task OnServerSettingsChanged(IServerSettings settings)
        {
            // The three loads run concurrently; the returned task completes when all have finished
            // and faults if any fails.
            return Task.WhenAll(LoadPopularMarkets(),
                LoadCryptoMarkets(),
                LoadAllMarkets());
        }

        private Task OnClientAccountChanged(System.EventArgs arg)
        {
            return LoadAllMarkets();
        }

        private string GetString(string key)
        {
            return LocalizationRegistryHelper.GetString(_localizationRegistry, key);
        }

        private static ApiClientAccountWatchlistItemDTO[] CreateWatchlistItems(ApiMarketInformationDTO[] markets, int watchlistId)
        {
            // Copies each market's id and weighting and stamps the owning system watchlist id.
            return markets.Select(e => new ApiClientAccountWatchlistItemDTO
            {
                MarketId = e.MarketId,
                Weighting = e.Weighting,
                WatchlistId = watchlistId,
            }).ToArray();
        }

        private Watchlist CreateWatchlist(string key, int id, int order)
        {
            return new Watchlist(GetString(key), id, order, ArrayUtility<ApiClientAccountWatchlistItemDTO>.Empty, isSystem: true);
        }

        private async Task LoadPopularMarkets()
        {
            // Without a popular tag id the list is emptied and no loaded event is published.
            if (_session.ServerSettings?.PopularMarketTagId.HasValue != true)
            {
                PopularMarketsWatchlist.Items = ArrayUtility<ApiClientAccountWatchlistItemDTO>.Empty;
                return;
            }

            var searchParams = CreateSearchParams(_session.ServerSettings.PopularMarketTagId.Value);

            var markets = await _marketService.SearchMarkets(searchParams);

            PopularMarketsWatchlist.Items = CreateWatchlistItems(markets, PopularMarketsWatchlistId);

            _eventAggregator.GetEvent<SystemWatchlistLoadedEvent>().Publish(SystemWatchlist.PopularMarkets);
        }

        private async Task LoadCryptoMarkets()
        {
            if (!this.HasCryptoMarketsWatchlist)
            {
                CryptoMarketsWatchlist.Items = ArrayUtility<ApiClientAccountWatchlistItemDTO>.Empty;
                return;
            }

            var searchParams = CreateSearchParams(_session.ServerSettings?.CryptoMarketTagId ?? 0);

            var markets = await _marketService.SearchMarkets(searchParams);

            CryptoMarketsWatchlist.Items = CreateWatchlistItems(markets, CryptoMarketsWatchlistId);

            _eventAggregator.GetEvent<SystemWatchlistLoadedEvent>().Publish(SystemWatchlist.CryptoMarkets);
        }


        private async Task LoadAllMarkets()
        {
            // Incremented before the availability check, so even an early return invalidates a
            // load already in flight.
            var loadVersion = ++_allMarketsLoadVersion;

            if (!this.HasAllMarketsWatchlist || _session?.ClientAccountId == null)
            {
                AllMarketsWatchlist.Items = ArrayUtility<ApiClientAccountWatchlistItemDTO>.Empty;
                return;
            }

            // The all-markets list comes from the client account's CFD market listing rather than
            // a tag search.
            var cfdMarkets = await _marketService.ListCfdMarkets(_session.ClientAccountId);

            // Example: a load takes version 4, a logout's Clear moves the counter to 5, and when
            // the response arrives 4 differs from 5 so the stale items are not stored.
            if (loadVersion != _allMarketsLoadVersion)
            {
                return;
            }

            AllMarketsWatchlist.Items = CreateWatchlistItems(cfdMarkets, AllMarketsWatchlistId);

            _eventAggregator.GetEvent<SystemWatchlistLoadedEvent>().Publish(SystemWatchlist.AllMarkets);
        }


        private static FullSearchWithTagsParams CreateSearchParams(int tagId)
        {
            // Tag searches are capped at 100 markets per list.
            return new FullSearchWithTagsParams
            {
                TagId = tagId,
                MaxResults = 100,
            };
        }
    }
}
