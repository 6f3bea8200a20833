/*
 * Keeps one InstrumentViewModel per market id in the instrument cache, whose Factory is set to
 * CreateModel, and keeps a dictionary of preferred trade sizes per market that new models start
 * from. Start subscribes to the events that keep both up to date. Localization and global settings
 * changes are forwarded to cached models on the UI thread, and price snapshots update cached
 * models. A client preference load swaps in the stored sizes, login hands the size dictionary to
 * the property registry, and logoff empties the cache and the sizes. Cached models and sizes
 * receive no events until Start has run.
 */
using System;
using System.Collections.Generic;
using IxneDor.Business.Events;
using IxneDor.Logging;
using GALVENO.Services.Core;
using GALVENO.Services.Localization;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Events;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Quotes;
using SolnoTix.Services.SessionManagement;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Business.Services.SessionManagement;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels;
using SolnoTix.TerminalModule.ViewModels.Properties.Helpers;
using Microsoft.Practices.Prism.Events;
using X = IxneDor.Interfaces;

namespace SolnoTix.TerminalModule.Business.Services
{
    public class InstrumentService : RunnableServiceBase, IInstrumentService
    {
        #region Services

        private readonly ILocalizationRegistry _localizationRegistry;
        private readonly IPriceProvider _priceProvider;        
        private readonly IPropertyRegistry _propertyRegistry;
        private readonly X.IDataFormatter _dataFormatter;        
        private readonly IOrderCommands _orderCommands;
        private readonly IEventAggregator _eventAggregator;        
        private readonly IInstrumentCommands _instrumentCommands;
        private readonly IMarketsService _marketsService;
        private readonly IInstrumentCache _instrumentCache;

        #endregion

        /// <summary>
        /// Trade size preferences by market ids.
        /// </summary>
        private Dictionary<int, decimal?> _tradeSizePreferences = new Dictionary<int, decimal?>();

        /// <summary>
        /// Creates new instance of InstrumentService.
        /// </summary>
        public InstrumentService(ILocalizationRegistry localizationRegistry,
                                 IPriceProvider priceProvider,
                                 IPropertyRegistry propertyRegistry,
                                 X.IDataFormatter dataFormatter,
                                 IOrderCommands orderCommands,
                                 IEventAggregator eventAggregator,
                                 IInstrumentCommands instrumentCommands,
                                 IMarketsService marketsService,
                                 IInstrumentCache instrumentCache,                                 
                                 ILogger logger)
            : base(logger)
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
            // The cache calls CreateModel for an id it does not hold, so this must be set before
            // the first GetModel call.
            _instrumentCache.Factory = CreateModel;
        }

        /// <summary>
        /// Start service.
        /// </summary>
        public override void Start()
        {            
            // The base service is started before any event subscription is made.
            base.Start();

            // The localization and settings handlers are marshalled to the UI thread; the other
            // three subscriptions use Prism's default, the publisher's thread.
            _eventAggregator.GetEvent<LocalizationChangedEvent>().Subscribe(OnLocalizationChangedEvent, ThreadOption.UIThread);
            _eventAggregator.GetEvent<GlobalSettingsChangedEvent>().Subscribe(OnGlobalSettingsChangedEvent, ThreadOption.UIThread);
            _eventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChangedEvent);
            _eventAggregator.GetEvent<PricesSnapshotChangedEvent>().Subscribe(OnPricesSnapshotChangedEvent);
            _eventAggregator.GetEvent<ClientPreferenceLoadedEvent>().Subscribe(OnClientPreferenceLoadedEvent);
        }

        /// <summary>
        /// Returns market model by specified market id.
        /// </summary>
        public void GetModel(int marketId, Action<InstrumentViewModel> onSuccess, Action<ErrorDTO> onError)
        {
            // The market is loaded first, and only then is its cached model looked up or created
            // and passed to onSuccess. A load failure goes straight to onError, and no model is
            // created.
            _marketsService.EnsureMarketLoaded(marketId,
                onSuccess: () => onSuccess(GetModel(_marketsService.GetMarket(marketId))),
                onError: onError);
        }

        /// <summary>
        /// Returns market model by specified market.
        /// </summary>
        public InstrumentViewModel GetModel(ApiMarketInformationDTO market)
        {
            // Only the market id is used. CreateModel builds the model from
            // _marketsService.GetMarket, not from this DTO.
            return _instrumentCache.GetOrAdd(market.MarketId);
        }

        /// <summary>
        /// Save trade size in service.
        /// </summary>
        public void SaveTradeSize(int marketId, decimal? tradeSize)
        {
            // This overwrites any earlier value for the market, and a null size is stored as an
            // entry too. Models already in the cache keep their amount; only models created later
            // read the size in CreateModel.
            _tradeSizePreferences[marketId] = tradeSize;
        }

        /// <summary>
        /// Returns saved before trade size.
        /// </summary>
        public decimal? GetTradeSize(int marketId)
        {
            decimal? tradeSize;
            // TryGetValue leaves tradeSize null for an unknown market, so an unknown market and a
            // market saved with null both return null.
            _tradeSizePreferences.TryGetValue(marketId, out tradeSize);
            return tradeSize;
        }

        /// <summary>
        /// Client preference loaded event handler.
        /// </summary>
        private void OnClientPreferenceLoadedEvent(IClientPreferenceSettings obj)
        {
            // The registry's own dictionary object replaces the local one, so later saves write
            // straight into it. A null value keeps the current sizes.
            var marketQuantities = _propertyRegistry.Properties.ClientPreference.MarketQuantities;

            if (marketQuantities != null)
                _tradeSizePreferences = marketQuantities;
        }

        /// <summary>
        /// Localization changed event handler.
        /// </summary>
        private void OnLocalizationChangedEvent(EventArgs obj)
        {
            // Forwards the event to each cached model through its ILocalizationDepended side.
            _instrumentCache.ForEach<ILocalizationDepended>(e => e.OnLocalizationChangedEvent(obj));
        }

        /// <summary>
        /// Global settings changed event handler.
        /// </summary>
        private void OnGlobalSettingsChangedEvent(EventArgs obj)
        {
            _instrumentCache.ForEach(e => e.OnGlobalSettingsChangedEvent());
        }

        /// <summary>
        /// Prices Snapshot changed event handler.
        /// </summary>
        private void OnPricesSnapshotChangedEvent(Dictionary<int, PriceDTO> prices)
        {
            foreach (var price in prices)
            {
                // A market that Get returns null for has no model, so its price is skipped.
                var model = _instrumentCache.Get(price.Key);
                
                if (model != null)
                    model.Update(price.Value);
            }            
        }

        /// <summary>
        /// Session status changed event handler.
        /// </summary>
        private void OnSessionStatusChangedEvent(SessionStatusChangedEventArgs obj)
        {
            switch (obj.NewStatus)
            {
                case SessionStatus.LoggedIn:
                    // On login the registry is given this service's dictionary object, so saved
                    // sizes become part of the client preferences.
                    _propertyRegistry.Properties.ClientPreference.MarketQuantities = _tradeSizePreferences;
                    break;

                case SessionStatus.LoggedOff:                    
                    // Logoff drops every model and clears the dictionary in place. If the registry
                    // still holds this dictionary from login, its MarketQuantities is emptied as
                    // well.
                    _instrumentCache.Clear();
                    _tradeSizePreferences.Clear();
                    break;
            }
        }

        /// <summary>
        /// Creates new instance of Instrument ViewModel.
        /// </summary>
        private InstrumentViewModel CreateModel(int marketId)
        {
            // The market must already be loaded here; GetModel(int) ensures that before it reaches
            // the cache.
            var market = _marketsService.GetMarket(marketId);

            var instrument = new InstrumentViewModel(
                _localizationRegistry, _priceProvider, _propertyRegistry, _dataFormatter, market,
                _orderCommands, _eventAggregator, _instrumentCommands, _marketsService);

            decimal? preferenceAmount;

            // A saved size is applied only when an entry exists: a saved 5 for market 100 starts
            // that instrument at Amount 5, otherwise the model keeps its own default.
            if (_tradeSizePreferences.TryGetValue(market.MarketId, out preferenceAmount))
                instrument.Amount = preferenceAmount; 

            return instrument;
        }
    }
}
