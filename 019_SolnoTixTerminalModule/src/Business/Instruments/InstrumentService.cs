/*
 * Hands out one cached instrument view model per market, which the cache builds on first request
 * through a factory installed at construction. Start subscribes to aggregator events and Stop
 * removes the same handlers. Settings, localization and price events are passed on to the models
 * already cached. Trade size and price tolerance per market are kept in two dictionaries. Those
 * values are applied only when a model is created, and they are exchanged with the client
 * preference properties around login.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.Services.Core;
using SolnoTix.Algo.Utilities;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Settings;
using SolnoTix.Services.SessionManagement;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using SolnoTix.TerminalModule.ViewModels.Properties.Helpers;
using Prism.Events;
using IxneDor.Business.Events;
using SolnoTix.Interfaces;
using GALVENO.Services.Localization;
using SolnoTix.Charts.Services;


namespace SolnoTix.TerminalModule.Business.Instruments
{
    public class InstrumentService : RunnableServiceBase, IInstrumentService
    {
        #region Fields

        private readonly ILocalizationRegistry _localizationRegistry;

        private readonly IPriceProvider _priceProvider;

        private readonly IPropertyRegistry _propertyRegistry;

        private readonly IDataFormatter _dataFormatter;

        private readonly IOrderCommands _orderCommands;

        private readonly IEventAggregator _eventAggregator;

        private readonly IInstrumentCommands _instrumentCommands;

        private readonly IMarketsService _marketsService;

        private readonly IInstrumentCache _instrumentCache;

        private readonly IPriceSubscriptionService _priceSubscriptionManager;

        private readonly ISession _session;

        /// <summary>
        /// Keyed by market id. A stored null is a real entry, distinct from an absent key, and
        /// CreateModel treats the two differently. The whole dictionary is replaced when client
        /// preferences load.
        /// </summary>
        private Dictionary<int, decimal?> _tradeSizePreferences = new Dictionary<int, decimal?>();

        private Dictionary<int, int?> _priceTolerancePreferences = new Dictionary<int, int?>();

        #endregion
        #region Constructors

        public InstrumentService(
            ILocalizationRegistry localizationRegistry, 
            IPriceProvider priceProvider, 
            IPropertyRegistry propertyRegistry, 
            IDataFormatter dataFormatter, 
            IOrderCommands orderCommands, 
            IEventAggregator eventAggregator, 
            IInstrumentCommands instrumentCommands, 
            IMarketsService marketsService, 
            IInstrumentCache instrumentCache, 
            ILogger logger, 
            IPriceSubscriptionService priceSubscriptionManager,
            ISession session) : base(logger)
        {
            _localizationRegistry = localizationRegistry;
            _priceProvider = priceProvider;
            _propertyRegistry = propertyRegistry;
            _dataFormatter = dataFormatter;
            _orderCommands = orderCommands;
            _eventAggregator = eventAggregator;
            _instrumentCommands = instrumentCommands;
            _marketsService = marketsService;
            _instrumentCache = instrumentCache;
            _priceSubscriptionManager = priceSubscriptionManager;
            _session = session;
            
            // GetOrAdd depends on this factory to build models for markets not yet cached, so it
            // is set before any request can reach the cache.
            _instrumentCache.Factory = CreateModel;
        }

        #endregion


        public override void Start()
        {
            base.Start();

            // Handlers that touch view models are marshalled to the UI thread. The session,
            // snapshot and preference handlers below use Prism's default of running on the
            // publishing thread.
            _eventAggregator.GetEvent<ServerSettingsChangedEvent>().Subscribe(OnServerSettingsChangedEvent, ThreadOption.UIThread);

            _eventAggregator.GetEvent<LocalizationChangedEvent>().Subscribe(OnLocalizationChangedEvent, ThreadOption.UIThread);
            _eventAggregator.GetEvent<GlobalSettingsChangedEvent>().Subscribe(OnGlobalSettingsChangedEvent, ThreadOption.UIThread);
            _eventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChangedEvent);
            _eventAggregator.GetEvent<PricesSnapshotChangedEvent>().Subscribe(OnPricesSnapshotChangedEvent);
            _eventAggregator.GetEvent<ClientPreferenceLoadedEvent>().Subscribe(OnClientPreferenceLoadedEvent);
        }

        public override void Stop()
        {
            base.Stop();
            
            // Unsubscribe finds each handler by the same method group passed to Subscribe, so
            // these must stay in step with Start.
            _eventAggregator.GetEvent<ServerSettingsChangedEvent>().Unsubscribe(OnServerSettingsChangedEvent);

            _eventAggregator.GetEvent<LocalizationChangedEvent>().Unsubscribe(OnLocalizationChangedEvent);
            _eventAggregator.GetEvent<GlobalSettingsChangedEvent>().Unsubscribe(OnGlobalSettingsChangedEvent);
            _eventAggregator.GetEvent<SessionStatusChangedEvent>().Unsubscribe(OnSessionStatusChangedEvent);
            _eventAggregator.GetEvent<PricesSnapshotChangedEvent>().Unsubscribe(OnPricesSnapshotChangedEvent);
            _eventAggregator.GetEvent<ClientPreferenceLoadedEvent>().Unsubscribe(OnClientPreferenceLoadedEvent);
        }

        /// <summary>
        /// Callback form of GetModelAsync. Being async void, it returns before the lookup finishes.
        /// Any exception from the market lookup, the cache, or onSuccess itself is turned into an
        /// ErrorDTO for onError instead of being thrown.
        /// </summary>
        public async void GetModel(int marketId, Action<IInstrumentViewModel> onSuccess, Action<ErrorDTO> onError)
        {
            try
            {
                ApiMarketInformationDTO market = await _marketsService.GetMarketAsync(marketId);
                onSuccess(GetModel(market));
            }
            catch (Exception ex)
            {
                onError(new ErrorDTO
                {
                    Exception = ex
                });
            }
        }

        /// <summary>
        /// Unlike the callback overload, exceptions from the lookup or model creation reach the
        /// awaiting caller.
        /// </summary>
        public async Task<IInstrumentViewModel> GetModelAsync(int marketId)
        {
            ApiMarketInformationDTO market = await _marketsService.GetMarketAsync(marketId);
            return GetModel(market);
        }

        /// <summary>
        /// Only MarketId is read. On a cache miss, CreateModel fetches the market again from the
        /// markets service, so the other fields of this DTO are not used.
        /// </summary>
        public IInstrumentViewModel GetModel(ApiMarketInformationDTO market)
        {
            return _instrumentCache.GetOrAdd(market.MarketId);
        }

        /// <summary>
        /// Writes only to the dictionary. Models already in the cache keep their current Amount,
        /// and the value affects only models created later.
        /// </summary>
        public void SaveTradeSize(int marketId, decimal? tradeSize)
        {
            _tradeSizePreferences[marketId] = tradeSize;
        }

        public decimal? GetTradeSize(int marketId)
        {
            // TryGetValue leaves this null when the key is missing, so "never saved" and "saved as
            // null" both return null.
            decimal? tradeSize;
            _tradeSizePreferences.TryGetValue(marketId, out tradeSize);
            return tradeSize;
        }

        public void SavePriceTolerance(int marketId, int? priceTolerance)
        {
            _priceTolerancePreferences[marketId] = priceTolerance;
        }

        public int? GetPriceTolerance(int marketId)
        {
            int? priceTolerance;
            _priceTolerancePreferences.TryGetValue(marketId, out priceTolerance);
            return priceTolerance;
        }

        #region Event Handlers

        private void OnServerSettingsChangedEvent(IServerSettings obj)
        {
            _instrumentCache.ForEach<IInstrumentViewModel>(e => e.OnServerSettingsChanged());
        }

        private void OnClientPreferenceLoadedEvent(IClientPreferenceSettings obj)
        {
            // When no quantities were loaded, the current dictionary is kept. Otherwise it is
            // replaced wholesale, dropping any sizes saved before the load.
            var marketQuantities = _propertyRegistry.Properties.ClientPreference.MarketQuantities;
            if (marketQuantities != null)
            {
                _tradeSizePreferences = marketQuantities;
            }

            var marketPriceTolerances = _propertyRegistry.Properties.ClientPreference.MarketPriceTolerances;
            if (marketPriceTolerances != null)
            {
                _priceTolerancePreferences = marketPriceTolerances;
            }
        }

        private void OnLocalizationChangedEvent(EventArgs args)
        {
            _instrumentCache.ForEach<ILocalizationDepended>(e => e.OnLocalizationChangedEvent(args));
        }

        private void OnGlobalSettingsChangedEvent(EventArgs obj)
        {
            _instrumentCache.ForEach(new Action<InstrumentViewModel>(e => e.OnGlobalSettingsChangedEvent()));
        }


        private void OnPricesSnapshotChangedEvent(Dictionary<int, PriceDTO> prices)
        {
            foreach (var updatedPrice in prices)
            {
                // Get yields null for markets with no cached model, so snapshot prices for those
                // markets are skipped.
                _instrumentCache.Get(updatedPrice.Key)?.Update(updatedPrice.Value);
            }
        }

        private void OnSessionStatusChangedEvent(SessionStatusChangedEventArgs args)
        {
            switch (args.NewStatus)
            {
                // Clears the cached models and both preference dictionaries, so nothing from the
                // previous session carries over into the new one.
                case SessionStatus.LoginInProgress:
                    _instrumentCache.Clear();
                    _tradeSizePreferences.Clear();
                    _priceTolerancePreferences.Clear();
                    break;
                // Hands the current dictionaries to the client preference properties. Other
                // statuses leave all state alone.
                case SessionStatus.LoggedIn:
                    _propertyRegistry.Properties.ClientPreference.MarketQuantities = _tradeSizePreferences;
                    _propertyRegistry.Properties.ClientPreference.MarketPriceTolerances = _priceTolerancePreferences;
                    break;
            }
        }

        #endregion

        /// <summary>
        /// Factory used by the cache on a miss. It builds the market's quantity view model first,
        /// then passes it into the instrument.
        /// </summary>
        private InstrumentViewModel CreateModel(int marketId)
        {
            var market = _marketsService.GetMarket(marketId);
            var quantityVm = new QuantityViewModel(_localizationRegistry, _dataFormatter, _propertyRegistry, _eventAggregator);
            // The quantity view model is given its market before the instrument is constructed
            // with it.
            quantityVm.SetMarket(market);

            InstrumentViewModel instrument = new InstrumentViewModel(_localizationRegistry, _priceProvider, _propertyRegistry, _dataFormatter, market, _orderCommands,
                _instrumentCommands, quantityVm, _priceSubscriptionManager, _session);

            decimal? tradeSize;
            // The preference is applied only when the key exists. For example, with {42: 5} market
            // 42 starts with Amount 5, market 7 keeps the view model's default, and a stored null
            // sets Amount to null.
            if (_tradeSizePreferences.TryGetValue(market.MarketId, out tradeSize))
            {
                instrument.Amount = tradeSize;
            }
            int? pt;
            // Same rule for tolerance: a present key, even with a null value, overrides the
            // default, and an absent key leaves it unchanged.
            if (_priceTolerancePreferences.TryGetValue(market.MarketId, out pt))
            {
                instrument.PriceTolerance = pt;
            }
            return instrument;
        }
    }
}
