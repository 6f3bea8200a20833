/*
 * Keeps a lock-guarded cache of market information keyed by market id and fetches missing entries
 * from the trading API on demand. GetMarket and GetMarkets first call FindDependedTasks, which
 * stores a null placeholder for each unknown id and starts one batched request, or picks up a
 * request already in flight that covers an id. The request's continuation, UpdateCache, fills or
 * removes the placeholders before the cache is read. UpdateMarkets merges pushed or refreshed data
 * and publishes the ids that were already present.
 */
using IxneDor.Collections;
using IxneDor.Logging;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Events;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.Settings;
using Prism.Events;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SolnoTix.Services.Markets
{
    public class CachedMarketStore : ICachedMarketStore
    {
        private static readonly List<ApiMarketInformationDTO> Empty = new List<ApiMarketInformationDTO>();

        private readonly ITradingApiService _tradingApiService;
        private readonly ILogger _logger;
        private readonly MarketInformationChangedEvent _marketInformationChangedEvent;    
        private readonly object _sync = new object();

        /// <summary>
        /// In-flight requests keyed by the array of ids each one asked for; int[] keys compare by
        /// reference, so lookups scan the keys with Contains and removal needs the same array
        /// instance.
        /// </summary>
        internal readonly Dictionary<int[], Task> Tasks = new Dictionary<int[], Task>();
        /// <summary>
        /// A null value is a placeholder meaning the id has been requested but no data has arrived
        /// yet.
        /// </summary>
        internal readonly Dictionary<int, ApiMarketInformationDTO> Markets = new Dictionary<int, ApiMarketInformationDTO>();
        internal bool CheckBadMarkets { get; set; }
        
        public CachedMarketStore(ITradingApiService tradingApiService, IEventAggregator eventAggregator, ILogger logger)
        {
            CheckBadMarkets = true;
            _tradingApiService = tradingApiService;
            _logger = logger;
            _marketInformationChangedEvent = eventAggregator.GetEvent<MarketInformationChangedEvent>();
        }

        public async Task<ApiMarketInformationDTO> GetMarket(int marketId)
        {
            // Awaiting the continuation tasks rather than the API call means a failed request does
            // not throw here; the placeholder is removed and the read below returns null.
            await Task.WhenAll(FindDependedTasks(marketId));
            return GetFromCache(marketId);
        }

        public async Task<ApiMarketInformationDTO[]> GetMarkets(int[] marketIds)
        {
            await Task.WhenAll(FindDependedTasks(marketIds));

            return GetFromCache(marketIds);
        }

        /// <summary>
        /// Ids without data are dropped, so the result can be shorter than the input: for ids 5, 7,
        /// 9 with 7 missing, two markets come back.
        /// </summary>
        public ApiMarketInformationDTO[] GetFromCache(int[] marketIds)
        {
            lock (_sync)
            {
                return marketIds
                    .Select(Get)
                    .Where(e => e != null)
                    .ToArray();
            }
        }

        public ApiMarketInformationDTO GetFromCache(int marketId)
        {
            lock (_sync)
            {
                return Get(marketId);
            }
        }

        public IList<ApiMarketInformationDTO> UpdateMarkets(ApiMarketInformationDTO[] markets)
        {
            // An empty input returns the shared static list without touching the cache or
            // publishing anything.
            if (markets.IsEmpty())
            {
                return Empty;
            }

            var updatedIds = new List<int>();

            var updatedMarkets = new List<ApiMarketInformationDTO>(markets.Length);
            lock (_sync)
            {
                foreach (var market in markets)
                {
                    ApiMarketInformationDTO oldMarket;
                    // An id already present, placeholder included, counts as an update and is
                    // published; an id seen for the first time is only stored.
                    if (Markets.TryGetValue(market.MarketId, out oldMarket))
                    {
                        if (oldMarket == null)
                        {
                            Markets[market.MarketId] = market;
                            updatedMarkets.Add(market);
                        }
                        else
                        {
                            // The existing instance is kept and updated through Update, and that
                            // instance, not the incoming one, goes into the result.
                            oldMarket.Update(market);
                            updatedMarkets.Add(oldMarket);
                        }
                        updatedIds.Add(market.MarketId);
                        continue;
                    }
                    Markets[market.MarketId] = market;
                    updatedMarkets.Add(market);
                }
            }

            // Publishing happens outside the lock, and a subscriber failure is only logged so the
            // merged data is still returned.
            try
            {
                if (updatedIds.IsNotEmpty())
                {
                    _marketInformationChangedEvent.Publish(updatedIds.ToArray());
                }
            }
            catch (Exception ex)
            {
                _logger.Warning(ex);
            }

            return updatedMarkets;
        }

        public void Clear()
        {
            lock (_sync)
            {
                Markets.Clear();
                Tasks.Clear();
            }
        }
        /// <summary>
        /// Merges through the array overload so existing ids raise the change event; unlike the
        /// on-demand path, API failures reach the caller.
        /// </summary>
        public async Task UpdateMarkets(int[] marketIds)
        {
            var response = await _tradingApiService.ListMarketInformation(marketIds);
            UpdateMarkets(response.MarketInformation);
        }

        /// <summary>
        /// Re-requests every cached id, placeholders included; as an async void method nothing can
        /// await it, so failures are logged here.
        /// </summary>
        public async void RefreshCache()
        {
            try
            {
                var marketIds = Markets.Keys.ToArray();
                var response = await _tradingApiService.ListMarketInformation(marketIds);
                UpdateMarkets(response.MarketInformation);
            }
            catch (Exception ex)
            {
                _logger.Warning(ex);
            }
        }

        /// <summary>
        /// Callers hold _sync; a placeholder and a missing id both return null, with different log
        /// messages.
        /// </summary>
        private ApiMarketInformationDTO Get(int marketId)
        {
            ApiMarketInformationDTO market;
            if (Markets.TryGetValue(marketId, out market))
            {
                if (market == null)
                {
                    string msg = $"Market {marketId} is null in cache";
                    _logger.Info(msg);
                }
                return market;
            }
            string info = $"Market {marketId} not found in cache";
            _logger.Info(info);
            return null;
        }

        private List<Task> FindDependedTasks(params int[] marketIds)
        {
            var tasks = new List<Task>();
            lock (_sync)
            {
                var needToRequest = new List<int>();
                foreach (var marketId in marketIds)
                {
                    ApiMarketInformationDTO market;
                    // Only ids never seen before start a new request; the placeholder makes
                    // concurrent callers wait on that request instead of issuing another.
                    if (!Markets.TryGetValue(marketId, out market))
                    {
                        Markets.Add(marketId, null);
                        needToRequest.Add(marketId);
                    }

                    // A null value means a request is pending, so the first in-flight request
                    // whose id array contains this id is awaited.
                    if (market != null)
                    {
                        continue;
                    }

                    var task = Tasks.Where(x => x.Key.Contains(marketId))
                                    .Select(x => x.Value)
                                    .FirstOrDefault();
                    if (task != null)
                    {
                        tasks.Add(task);
                    }
                }

                if (needToRequest.Any())
                {
                    // New ids share one request: with 3 and 8 missing and 5 pending, the list
                    // holds 5's existing task plus one request for [3, 8].
                    tasks.Add(PrepareMarketsRequestTask(needToRequest.ToArray()));
                }
            }
            return tasks;
        }

        private Task PrepareMarketsRequestTask(int[] needToRequest)
        {
            var task = _tradingApiService.ListMarketInformation(needToRequest)
                                         .ContinueWith(responseTask =>
                                         {
                                             UpdateCache(needToRequest, responseTask);
                                         });

            Tasks.Add(needToRequest, task);

            return task;
        }

        private void UpdateCache(int[] needToRequest, Task<ListMarketInformationResponseDTO> task)
        {
            lock (_sync)
            {
                // Removing the placeholders lets the next GetMarket for those ids start a fresh
                // request.
                if (task.IsFaulted || task.IsCanceled)
                {
                    foreach (var id in needToRequest)
                    {
                        Markets.Remove(id);
                    }
                }
                else
                {
                    // Only markets in the response replace placeholders; an id the server did not
                    // return keeps its null placeholder.
                    foreach (var market in task.Result.MarketInformation)
                    {
                        Markets[market.MarketId] = market;
                    }
                }

                // The array instance used as the key in PrepareMarketsRequestTask is what removes
                // the entry.
                Tasks.Remove(needToRequest);
            }
        }
    }
}
