/*
 * Keeps knockout minimum-distance values current for markets registered through aggregator events,
 * polling the trading API on a thread-pool timer. An add event fetches the market and tracks it
 * under the caller's Guid if it is a knockout market. It fetches the distance once per market id.
 * A delete event untracks the Guid and drops the market id once no tracked Guid refers to it.
 * Every five seconds the timer refreshes values at least sixty seconds old and publishes a change
 * event per market. Start and Stop toggle both the timer and the two subscriptions.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using IxneDor.Interfaces;
using IxneDor.Logging;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Interfaces;
using Newtonsoft.Json;
using Prism.Events;

namespace SolnoTix.Services.KnockoutRunner
{
    public class KnockoutMinDistanceRunner : IRunnable
    {
        /// <summary>
        /// Maps market id to market and refresh time; this is the set the timer polls, with one
        /// entry per id even when several Guids share it.
        /// </summary>
        private readonly ConcurrentDictionary<int, MarketWithLastUpdateTime> _marketWithLastTimeUpdateDictionary;
        /// <summary>
        /// Counts registrations per Guid, so a market id is dropped only when its last Guid goes.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, IMarket> _marketByGuidDictionary;
        private readonly IEventAggregator _eventAggregator;
        private readonly IMarketsService _marketsService;
        private readonly ITradingApiService _tradingApiService;
        private readonly ILogger _logger;

        private readonly Timer _timer;
        /// <summary>
        /// Guarded by locking _timer, so a refresh that finishes after Stop leaves the timer
        /// paused.
        /// </summary>
        private bool _isStarted;

        private const int PeriodInSeconds = 5;
        /// <summary>
        /// Example: a market updated at t=0 is picked by the first tick at or after t=60, so at
        /// most about 65 seconds later.
        /// </summary>
        private const int DifferenceInSeconds = 60;

        public KnockoutMinDistanceRunner(IEventAggregator eventAggregator, IMarketsService marketsService, ITradingApiService tradingApiService, ILogger logger)
        {
            _eventAggregator = eventAggregator;
            _marketsService = marketsService;
            _tradingApiService = tradingApiService;
            _logger = logger;
            _marketWithLastTimeUpdateDictionary = new ConcurrentDictionary<int, MarketWithLastUpdateTime>();
            _marketByGuidDictionary = new ConcurrentDictionary<Guid, IMarket>();
            // The timer is created unarmed; nothing runs until Start arms it.
            _timer = new Timer(UpdateMinDistances);
        }

        public void Start()
        {
            _isStarted = true;
            TimerStart();
            _eventAggregator.GetEvent<DeleteKnockoutMarketFromMinDistDictionaryEvent>().Subscribe(OnDeleteMarket);
            _eventAggregator.GetEvent<AddKnockoutMarketToMinDistDictionaryEvent>().SubscribeTask(new Func<KnockoutMarketIdentificationDTO, Task>(OnAddMarketAsync));
        }

        public void Stop()
        {
            // Uses the same lock as the refresh's finally block, so a running refresh sees
            // _isStarted as false and does not restart the timer.
            lock (_timer)
            {
                _isStarted = false;
                TimerPause();
            }
            _eventAggregator.GetEvent<DeleteKnockoutMarketFromMinDistDictionaryEvent>().Unsubscribe(OnDeleteMarket);
            _eventAggregator.GetEvent<AddKnockoutMarketToMinDistDictionaryEvent>().UnsubscribeTask(new Func<KnockoutMarketIdentificationDTO, Task>(OnAddMarketAsync));
        }

        private async Task OnAddMarketAsync(KnockoutMarketIdentificationDTO dto)
        {
            ApiMarketInformationDTO market = await _marketsService.GetMarketAsync(dto.MarketId);
            // A Guid already tracked is ignored, and a null or non-knockout market is never
            // tracked.
            if (market != null && market.IsKnockout && !_marketByGuidDictionary.ContainsKey(dto.Guid))
            {
                _marketByGuidDictionary.TryAdd(dto.Guid, market);
                // The distance is fetched only for a new market id. A second Guid for the same id
                // adds just its own entry.
                if (!_marketWithLastTimeUpdateDictionary.ContainsKey(dto.MarketId))
                {
                    ApiKnockoutMinDistanceDTO info = await GetKnockoutMinDistance(dto.MarketId);
                    market.KnockoutInfo.KnockoutMinDistance = info.KnockoutMinDistance;
                    market.KnockoutInfo.KnockoutMinDistanceUnits = info.KnockoutMinDistanceUnits;
                    _marketWithLastTimeUpdateDictionary.TryAdd(dto.MarketId, new MarketWithLastUpdateTime
                    {
                        Market = market,
                        LastUpdateTime = DateTime.UtcNow
                    });
                }
            }
        }

        private void OnDeleteMarket(KnockoutMarketIdentificationDTO dto)
        {
            if (_marketByGuidDictionary.ContainsKey(dto.Guid))
            {
                _marketByGuidDictionary.TryRemove(dto.Guid, out _);
                // If another Guid still maps to this market id, the id stays in the polling set.
                if (_marketByGuidDictionary.Values.FirstOrDefault(f => f.MarketId == dto.MarketId) == null)
                {
                    _marketWithLastTimeUpdateDictionary.TryRemove(dto.MarketId, out _);
                }
            }
        }

        private void UpdateMinDistances(object obj)
        {
            // Returning here leaves the periodic schedule running, so idle ticks cost only this
            // check.
            if (_marketWithLastTimeUpdateDictionary.Count == 0)
            {
                return;
            }

            var now = DateTime.UtcNow;
            var markets = _marketWithLastTimeUpdateDictionary
                .Where(f => now - f.Value.LastUpdateTime >= TimeSpan.FromSeconds(DifferenceInSeconds))
                .ToArray();

            if (markets.Length == 0)
            {
                return;
            }

            try
            {
                // The timer is paused during the refresh so ticks cannot overlap. Unless Stop ran
                // meanwhile, the finally block restarts it one period later, so markets not reached
                // after an exception are retried on the next tick.
                TimerPause();
                
                // The async loop runs on the pool and is waited on synchronously. The callback
                // therefore blocks until the batch ends or a fetch throws.
                Task.Run(async () =>
                {
                    foreach (var item in markets)
                    {
                        IMarket market = item.Value.Market;
                        ApiKnockoutMinDistanceDTO info = await GetKnockoutMinDistance(item.Key);

                        market.KnockoutInfo.KnockoutMinDistance = info.KnockoutMinDistance;
                        market.KnockoutInfo.KnockoutMinDistanceUnits = info.KnockoutMinDistanceUnits;
                        // Each market is stamped as it finishes, so markets refreshed before a
                        // failure are not due again for sixty seconds.
                        item.Value.LastUpdateTime = DateTime.UtcNow;

                        MinDistanceChanged(market.MarketId);
                    }
                }).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                _logger.Error(e.Message, e);
            }
            finally
            {
                lock (_timer)
                {
                    if (_isStarted)
                    {
                        _timer.Change(TimeSpan.FromSeconds(PeriodInSeconds), TimeSpan.FromSeconds(PeriodInSeconds));
                    }
                }
            }
        }

        private void TimerPause()
        {
            _timer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        private void TimerStart()
        {
            // A due time of zero fires the first tick at once, then every five seconds.
            _timer.Change(TimeSpan.Zero, TimeSpan.FromSeconds(PeriodInSeconds));
        }

        private void MinDistanceChanged(int marketId)
        {
            // Only the market id is published; the new values have already been written onto the
            // IMarket instance.
            _eventAggregator.GetEvent<KnockoutMinDistanceChangedEvent>().Publish(new KnockoutMinDistanceChangedDto
            {
                MarketId = marketId
            });
        }

        private Task<ApiKnockoutMinDistanceDTO> GetKnockoutMinDistance(int marketId)
        {
            return _tradingApiService.GetKnockoutMinDistance(marketId);
        }
    }

    /// <summary>
    /// Shared with the timer thread; LastUpdateTime, in UTC, is rewritten in place after each
    /// refresh.
    /// </summary>
    public class MarketWithLastUpdateTime
    {
        public IMarket Market { get; set; }
        public DateTime LastUpdateTime { get; set; }
    }
}
