/*
 * Generates synthetic prices for every market subscribed at start time and publishes them as
 * PriceChangedEvent. StartGeneration snapshots the subscriptions, builds a random starting
 * PriceDTO per market and arms a one-shot timer. Each tick moves one group of markets (every
 * parts-th market) along a fixed cyclic table of percentage changes, publishes them, switches to
 * the next group and re-arms itself until the elapsed time reaches the requested interval.
 * StopGeneration halts the timer and marks the run as fully elapsed.
 */
using System;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Logging;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Markets.PriceSubscription;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Streaming.Events;
using Prism.Events;

namespace SolnoTix.Services.Streaming.Adapters
{
    public class FakePriceStreamerAdapter : IFakePriceProvider
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IPriceSubscriptionService _priceSubscriptionManager;
        private readonly ILogger _logger;
        private readonly IMarketsService _marketsService;
        /// <summary>
        /// Created without a period and always re-armed with Change(period, -1), so it fires once
        /// per arming and the callback itself schedules the next tick.
        /// </summary>
        private readonly System.Threading.Timer _generatePriceTimer;
        private bool _isActive;
        private TimeSpan _generationEllapsed;
        private TimeSpan _generationInterval;
        private int _generationParts;
        private int _generationPeriod;
        private int _generationFrequency;
        private int _currentPart;
        private PriceDTO[] _prices;
        private ApiMarketInformationDTO[] _markets;
        private int[] _trackIndexes;
        private readonly decimal[] _priceChangingTrack;
        private readonly Random _random;

        public FakePriceStreamerAdapter(IEventAggregator eventAggregator, ILogger logger, IPriceSubscriptionService priceSubscriptionManager, IMarketsService marketsService)
        {
            if (eventAggregator == null) throw new ArgumentNullException(nameof(eventAggregator));
            if (priceSubscriptionManager == null) throw new ArgumentNullException(nameof(priceSubscriptionManager));
            _eventAggregator = eventAggregator;
            _logger = logger;
            _priceSubscriptionManager = priceSubscriptionManager;
            _marketsService = marketsService;

            _random = new Random();
            // Entries are percentages: UpdatePriceDTO divides by 100, so 0.0021 moves a bid of 1.2
            // by 0.0000252.
            _priceChangingTrack = new[] { -0.0011M, -0.0021M, 0.0021M, -0.0063M, -0.0116M, 0.0169M, 0.0053M, -0.0053M, -0.0032M, -0.0032M, 0.0021M, -0.0264M, 0.0137M, 0.0264M, 0.0032M, 0.0021M, -0.0032M, -0.0095M };
            _generatePriceTimer = new System.Threading.Timer(OnGeneratePriceTimer);
        }

        public int Subscriptions => _priceSubscriptionManager.GetSubscriptions().Length;

        public TimeSpan TotalTime => _generationInterval;

        public TimeSpan ElapsedTime => _generationEllapsed;

        public int Frequency => _generationFrequency;

        public int SubscriptionGroups => _generationParts;

        public bool IsActive => _isActive;

        public void StartGeneration(TimeSpan interval, int frequency, int parts)
        {
            if (_generatePriceTimer == null) return;

            _generationInterval = interval;
            _generationParts = parts;
            _generationFrequency = frequency;
            // Integer division: frequency 1000 with 4 parts gives a tick every 250 ms, so each
            // market updates about once per 1000 ms. If parts is 0, this throws
            // DivideByZeroException outside the try. If parts exceeds frequency, the period is 0.
            _generationPeriod = frequency / parts;
            _generationEllapsed = new TimeSpan();

            try
            {
                // Prices are built before the timer is armed, so _prices and _trackIndexes exist
                // when the first callback reads them.
                InitPrices();
                _currentPart = 1;
                _generatePriceTimer.Change(_generationPeriod, -1);
                _isActive = true;
            }
            catch (ObjectDisposedException objectDisposedException)
            {
                _logger.Warning(objectDisposedException.ToString());
            }
        }

        public void StopGeneration()
        {
            if (_generatePriceTimer == null)
                return;
            try
            {
                // Setting elapsed to the total makes ElapsedTime read as complete, and a callback
                // that compares after this stops instead of re-arming.
                _generationEllapsed = _generationInterval;
                _generatePriceTimer.Change(-1, -1);
                _isActive = false;
            }
            catch (ObjectDisposedException objectDisposedException)
            {
                _logger.Warning(objectDisposedException.ToString());
            }
        }

     
        private void OnGeneratePriceTimer(object state)
        {
            _generationEllapsed = _generationEllapsed.Add(TimeSpan.FromMilliseconds(_generationPeriod));
            // Group p covers indexes p-1, p-1+parts and so on: with 5 markets and 2 parts, group 1
            // updates 0, 2, 4 and group 2 updates 1, 3.
            for (var i = _currentPart - 1; i < _prices.Length; i += _generationParts)
            {
                var trackIndex = _trackIndexes[i];
                UpdatePriceDTO(_prices[i], _priceChangingTrack[trackIndex]);
                // Each market's position wraps to 0 after the last of the 18 track entries.
                _trackIndexes[i] = trackIndex + 1 >= _priceChangingTrack.Length ? 0 : trackIndex + 1;
                PublishPriceChanged(_prices[i]);
            }

            // Groups cycle 1..parts, so every market is updated once per full round of ticks.
            _currentPart = _currentPart >= _generationParts
                ? 1
                : _currentPart + 1;

            // Elapsed grows by one period per tick; once it reaches the interval, the timer is
            // left unarmed and the run ends.
            if (_generationEllapsed < _generationInterval)
                _generatePriceTimer.Change(_generationPeriod, -1);
            else
                _isActive = false;
        }

        private void PublishPriceChanged(PriceDTO dto)
        {
            _eventAggregator.GetEvent<PriceChangedEvent>().Publish(dto);
        }

        private void InitPrices()
        {
            // Subscriptions are read once here, so markets subscribed after StartGeneration are
            // not generated until the next start.
            int[] marketIds =
                _priceSubscriptionManager.GetSubscriptions()
                    .Select(e => e.MarketId)
                    .OrderBy(e => e)
                    .ToArray();

            _prices = new PriceDTO[marketIds.Length];
            _markets = new ApiMarketInformationDTO[marketIds.Length];
            _trackIndexes = new int[marketIds.Length];

            foreach (int marketId in marketIds)
            {
                int index = marketIds.IndexOf(marketId);
                _markets[index] = _marketsService.GetMarket(marketId);
                _prices[index] = CreatePriceDTO(_markets[index]);
                // Staggers starting positions so neighbouring markets move differently: index 0
                // starts at entry 0 and index 20 at entry 2.
                _trackIndexes[index] = index % _priceChangingTrack.Length;

                // For each market, a PriceDTO carrying only the MarketId is published before the
                // generated price.
                PublishPriceChanged(new PriceDTO { MarketId = marketId });
                PublishPriceChanged(_prices[marketIds.IndexOf(marketId)]);
            }
        }

        private PriceDTO CreatePriceDTO(ApiMarketInformationDTO market)
        {
            decimal randomPrice = GetRandomPrice(market);
            // The local named bid becomes Offer. For a random price of 1.2: Offer is 1.20024, High
            // is 1.20024 × 1.003, Low is 1.1964 and Change is 0.006.
            decimal bid = randomPrice + randomPrice * 0.0002M;
            decimal high = bid + bid * 0.003M;
            decimal low = randomPrice - randomPrice * 0.003M;
            decimal change = randomPrice * 0.005M;
            DateTime now = DateTime.Now;
            return new PriceDTO
            {
                    MarketId = market.MarketId,
                    TickDate = now,
                    Bid = randomPrice,
                    Offer = bid,
                    Price = (randomPrice + bid) / 2,
                    High = high,
                    Low = low,
                    Change = change,
                    AuditId = GetAuditId(market.MarketId, now),
                    StatusSummary = MarketStatusSummary.Normal,
                    Delta = 0,
                    ImpliedVolatility = 0,
                    Direction = 1
            };
        }

        private void UpdatePriceDTO(PriceDTO priceDTO, decimal changePercent)
        {
            // Random.Next(-1, 2) returns -1, 0 or 1, adding ±1% of the offset as noise. Bid and
            // Offer draw separately, so the spread wobbles.
            decimal offset = priceDTO.Bid * changePercent / 100; 
            priceDTO.Bid = priceDTO.Bid + offset + _random.Next(-1, 2) * offset * 0.01M; 
            priceDTO.Offer = priceDTO.Offer + offset + _random.Next(-1, 2) * offset * 0.01M; 
            decimal oldPrice = priceDTO.Price;
            priceDTO.Price = (priceDTO.Bid + priceDTO.Offer) / 2;

            if (priceDTO.Offer > priceDTO.High)
                priceDTO.High = priceDTO.Offer;

            if (priceDTO.Bid < priceDTO.Low)
                priceDTO.Low = priceDTO.Bid;

            decimal oldChange = priceDTO.Change;
            // Change accumulates every mid-price move since creation on top of the initial change.
            priceDTO.Change = priceDTO.Price - oldPrice + oldChange;
            // Direction is 1 when the accumulated change rose on this tick, otherwise 0.
            priceDTO.Direction = priceDTO.Change > oldChange ? 1 : 0;

            var now = DateTime.Now;
            priceDTO.TickDate = now;
            priceDTO.AuditId = GetAuditId(priceDTO.MarketId, now);
        }

        private static string GetAuditId(int id, DateTime date)
        {
            // Combines the market id with the tick time as an OLE Automation date number.
            return string.Format("AuditId{0}:{1}", id, date.ToOADate());
        }

        private decimal GetRandomPrice(ApiMarketInformationDTO market)
        {
            // 4 or 0 decimal places give a 5-digit integer, others 6. With 4 places, 10000..99999
            // / 10^4 gives 1.0000..9.9999; with 2 places, 100000..999999 / 100 gives
            // 1000.00..9999.99.
            var numLength = market.PriceDecimalPlaces == 4 || market.PriceDecimalPlaces == 0 ? 5 : 6;
            var minValue = (int)Math.Pow(10, numLength - 1);
            var maxValue = (int)Math.Pow(10, numLength);
            var multiplier = Math.Pow(10, market.PriceDecimalPlaces);
            int value = _random.Next(minValue, maxValue);
            return (decimal)(value / multiplier);
        }
    }
}
