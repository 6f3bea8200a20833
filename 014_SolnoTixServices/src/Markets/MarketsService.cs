/*
 * Wraps the trading API and a market cache to give callers market lookups, searches, a
 * chart-selector market list and per-type amount access. The primary tag list drives amount
 * access: assigning PrimaryTags recomputes the set of underlying types that HasAmountAccess
 * checks. Session events steer the shared state: login starts the tag lookup and loads the
 * chart-selector markets, logout empties the tags and the cache. A client account change refreshes
 * the cache and reloads tags but leaves the chart-selector list as it was. Cached market data is
 * read and updated only through the cached market store, never held here.
 */
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Helpers;
using IxneDor.Logging;
using IxneDor.Tasks;
using SolnoTix;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Events;
using SolnoTix.Services.Queues;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.SessionManagement;
using SolnoTix.Services.Interfaces;
using Prism.Events;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using SolnoTix.Enums;
using SolnoTix.Interfaces;

namespace SolnoTix.Services.Markets
{
    public class MarketsService : IMarketsService
    {
        private readonly ILogger _logger;
        private readonly IEventAggregator _eventAggregator;
        private readonly ITradingApiService _tradingApiService;
        private readonly ICachedMarketStore _cachedMarketStore;
        private readonly ISession _session;

        private ApiPrimaryMarketTagDTO[] _primaryTags;
        public ApiPrimaryMarketTagDTO[] PrimaryTags
        {
            get { return _primaryTags; }
            private set
            {
                // The backing field is set before the lookup so the PrimaryTags getter below
                // already returns the new array. Each enum entry whose Name equals a tag name is
                // kept; for example, one tag named after one enum member yields a one-element
                // access array, and tag names that match no member are ignored.
                _primaryTags = value;
                var keys = PrimaryTags.Select(e => e.Name).ToArray();
                _marketUnderlyingTypes = EnumHelper.GetData<MarketUnderlyingType>().Where(e => keys.Contains(e.Name)).Select(e => e.Value).ToArray();
            }
        }

        /// <summary>
        /// Assigned only through the PrimaryTags setter; the constructor sets an empty tag list so
        /// this is an empty array rather than null before the first tag lookup.
        /// </summary>
        private MarketUnderlyingType[] _marketUnderlyingTypes;

        /// <summary>
        /// Starts empty; GetMarketsForChartSelector treats an empty array as not yet loaded.
        /// </summary>
        private ApiMarketDTO[] _chartSelectorMarkets = new ApiMarketDTO[0];

        public MarketsService(IEventAggregator eventAggregator, ILogger logger, ITradingApiService tradingApiService, ICachedMarketStore cachedMarketStore, ISession session)
        {

            _logger = logger;
            _tradingApiService = tradingApiService;
            _cachedMarketStore = cachedMarketStore;
            _session = session;

            _eventAggregator = eventAggregator;

            // Account changes are handled with Prism's default subscription options, while session
            // changes below run on the publisher's thread and return a task.
            _eventAggregator.GetEvent<ClientAccountChangedEvent>().Subscribe(OnClientAccountChanged);

            _eventAggregator
                .GetEvent<SessionStatusChangedEvent>()
                .SubscribeTask(OnSessionStatusChanged, ThreadOption.PublisherThread);

            PrimaryTags = new ApiPrimaryMarketTagDTO[0];

        }

        public async Task<ApiMarketInformationDTO[]> SearchMarkets(FullSearchWithTagsParams searchParams)
        {
            var result = await _tradingApiService.FullSearchMarketsWithTags(searchParams);
            // A non-empty result goes through the cache so callers get the cache's updated
            // entries; an empty result is returned as the server sent it.
            return !result.Markets.IsEmpty() ? _cachedMarketStore.UpdateMarkets(result.Markets).ToArray() : result.Markets;
        }

        public ApiMarketInformationDTO GetMarket(int marketId)
        {
            // An id below 1 is only traced; the cache lookup still runs with it.
            if (marketId < 1)
            {
                _logger.Trace("Try get market =0 ");
            }

            return _cachedMarketStore.GetFromCache(marketId);
        }
        public Task<ApiMarketInformationDTO> GetMarketAsync(int marketId)
        {
            if (marketId < 1)
            {
                _logger.Trace("Try get market =0 ");
            }

            return _cachedMarketStore.GetMarket(marketId);
        }

        public async Task<Dictionary<int, ApiMarketInformationDTO>> GetMarketsAsync(int[] marketIds)
        {

            // Duplicates are removed so the store is asked for each id once and ToDictionary below
            // gets unique MarketId keys for the requested ids.
            var ids = marketIds.Distinct().ToArray();

            if (ids.Contains(0))
            {
                _logger.Trace("Try get market =0 ");
            }

            var markets = await _cachedMarketStore.GetMarkets(ids);

            return markets.ToDictionary(x => x.MarketId, x => x);

        }

        public void Clear()
        {
            PrimaryTags = new ApiPrimaryMarketTagDTO[0];
            _cachedMarketStore.Clear();
        }
    
        /// <summary>
        /// Returns false for every type until a tag lookup has succeeded, because the access array
        /// starts empty.
        /// </summary>
        public bool HasAmountAccess(MarketUnderlyingType marketUnderlyingType) => _marketUnderlyingTypes.Contains(marketUnderlyingType);

        public async Task<ApiMarketDTO[]> GetMarketsForChartSelector()
        {
            // A non-empty list is reused; if the server returned no markets, every call queries it
            // again.
            if (_chartSelectorMarkets.Any())
            {
                return _chartSelectorMarkets;
            }

            await LoadMarketsForChartSelector();
            return _chartSelectorMarkets;
        }

        public async Task<ApiMarketInformationDTO[]> ListCfdMarkets(int clientAccountId)
        {

            var result = await _tradingApiService.ListCfdMarkets(clientAccountId);

            if (result.Markets.IsEmpty())
            {
                return new ApiMarketInformationDTO[0];
            }

            // The server result supplies only ids; the full market information comes from the
            // cache store.
            return await _cachedMarketStore.GetMarkets(result.Markets.GetIds());

        }

        private Task OnSessionStatusChanged(SessionStatusChangedEventArgs args)
        {

            switch (args.NewStatus)
            {
                case SessionStatus.LoggedOut:
                    // Logout empties both the tags and the market cache; the chart-selector list
                    // is kept.
                    Clear();
                    break;
                case SessionStatus.LoggedIn:
                    // The tag lookup is started without being awaited, so only the chart-selector
                    // load is part of the returned task.
                    LoadTagLookups();
                    return LoadMarketsForChartSelector();
            }

            return TaskHelper.CompletedTask;
        }

        private void OnClientAccountChanged(EventArgs args)
        {
            _cachedMarketStore.RefreshCache();
            LoadTagLookups();
        }

        private async Task LoadMarketsForChartSelector()
        {

            var markets = await _tradingApiService.SearchMarketsWithTags(new SearchWithTagsParams()
            {
                UseMobileShortName = true,
                MaxResults = 1000
            });

            // Replaces the list wholesale; concurrent callers see either the old or the new array.
            _chartSelectorMarkets = markets.Markets;

        }

        private async void LoadTagLookups()
        {
            try
            {
                // On failure the exception is logged as a warning, and PrimaryTags and the change
                // event keep their previous state.
                var primaryTagResult = await _tradingApiService.TradingApiV2.TagLookup();
                PrimaryTags = primaryTagResult.Tags;
                _eventAggregator.GetEvent<PrimaryTagsChangedEvent>().Publish(primaryTagResult.Tags);
            }
            catch (Exception exc)
            {
                _logger.Warning(exc);
            }

        }

    }
}
