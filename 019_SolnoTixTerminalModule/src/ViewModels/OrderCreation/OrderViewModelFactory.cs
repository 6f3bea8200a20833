/*
 * Builds the order-form view models of the trade dialog from the requested form type, and builds
 * view models for editing existing positions and pending orders. Each Create call makes a new
 * dealer action tracker tied to the dialog, a trade-size pip model chosen by product type, and a
 * margin calculator based on that pip model. Only the Knockout and Market forms receive the
 * tracker and the calculator. The remaining forms are built from the shared services held in the
 * fields. The factory holds no per-order state, so one instance can serve many dialogs.
 */
using System;
using IxneDor.Logging;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using GALVENO.UI.Interfaces;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Events;
using SolnoTix.Services.Info;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Server.Clients;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.Dialogs;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public class OrderViewModelFactory : IOrderViewModelFactory
    {
        /// <summary>
        /// Used for the dealer action tracker and the pip models; the view models and the margin
        /// calculator receive the separately injected trader registry below.
        /// </summary>
        private readonly ITraderLocalizationRegistry _localizationRegistry;

        private readonly ITraderLocalizationRegistry _traderLocalizationRegistry;
        private readonly IPropertyRegistry _propertyRegistry;
        private readonly IDataFormatter _dataFormatter;
        private readonly IInteractionService _interactionService;

        private readonly IEventAggregator _eventAggregator;
        private readonly IAccountMarginService _accountMarginService;
        private readonly ITradingApiService _tradingApiService;
        private readonly ITradingCalculationsService _tradingCalculationsService;
        private readonly IAttachedOrdersFactory _attachedOrdersFactory;
        private readonly IPortfolioService _portfolioService;
        private readonly ILogger _logger;
        private readonly IMoneyService _moneyService;
        private readonly ISession _session;
        private readonly IUrlService _urlService;
        private readonly ICachedMarketStore _cachedMarketStore;

        public OrderViewModelFactory(
            ITraderLocalizationRegistry localizationRegistry,
            ITraderLocalizationRegistry traderLocalizationRegistry,
            IPropertyRegistry propertyRegistry,
            IDataFormatter dataFormatter,
            IInteractionService interactionService,
            IEventAggregator eventAggregator,
            IAccountMarginService accountMarginService,
            ITradingApiService tradingApiService,
            IAttachedOrdersFactory attachedOrdersFactory,
            IPortfolioService portfolioService,
            ITradingCalculationsService tradingCalculationsService,
            ILogger logger,
            IMoneyService moneyService,
            ISession session,
            IUrlService urlService,
            ICachedMarketStore cachedMarketStore)
        {
            _localizationRegistry = localizationRegistry;
            _traderLocalizationRegistry = traderLocalizationRegistry;
            _propertyRegistry = propertyRegistry;
            _dataFormatter = dataFormatter;
            _interactionService = interactionService;
            _eventAggregator = eventAggregator;
            _accountMarginService = accountMarginService;
            _tradingApiService = tradingApiService;
            _attachedOrdersFactory = attachedOrdersFactory;
            _portfolioService = portfolioService;
            _tradingCalculationsService = tradingCalculationsService;
            _logger = logger;
            _moneyService = moneyService;
            _session = session;
            _urlService = urlService;
            _cachedMarketStore = cachedMarketStore;
        }

        /// <summary>
        /// Returns null for any form type not handled by the switch, so callers must handle a null
        /// result.
        /// </summary>
        public IOrderViewModelBase Create(
            OrderFormType selectedOrderType,
            ApiMarketInformationDTO market,
            PriceDTO quote,
            bool isBuy,
            Origin origin,
            OrderFormSettings settings,
            ITradeDialogViewModel model)
        {
            // Market, settings and model are checked up front because the tracker, the pip model
            // and every view model depend on them; quote and origin are passed on unchecked.
            if (market == null)
            {
                throw new ArgumentNullException(nameof(market));
            }

            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            // A new tracker per call keeps results of one dialog's trades from reaching another
            // dialog.
            var dealerActionTracker = new DealerActionTracker(_eventAggregator, _interactionService, _localizationRegistry)
            {
                ParentDialog = model
            };

            // CFD markets get the CFD pip model; every other product type gets the spread
            // model.
            TradeSizePipModel tradeSizePipModel = market.ProductType != ProductType.ContractForDifference
                ? (TradeSizePipModel) new SpreadTradeSizePipModel(_accountMarginService, _dataFormatter, _localizationRegistry, _moneyService)
                : new CfdTradeSizePipModel(_accountMarginService, _dataFormatter, _localizationRegistry, _moneyService, _eventAggregator);

            // Built for every call even though only the Knockout and Market branches use it.
            var marginCalculator = new MarginCalculator(_dataFormatter, _accountMarginService, _tradingApiService, _logger, _traderLocalizationRegistry, tradeSizePipModel, _moneyService, _session, _urlService, _interactionService);
            switch (selectedOrderType)
            {
                case OrderFormType.Knockout:
                {
                    return new KnockoutOrderViewModel(market, _propertyRegistry, _dataFormatter, _eventAggregator, _traderLocalizationRegistry, quote, isBuy, origin, settings,
                        dealerActionTracker, _tradingApiService, _attachedOrdersFactory, _portfolioService, marginCalculator, _session);
                }

                case OrderFormType.Market:
                {
                    // Refreshes this market in the cache before the ticket opens, when the server
                    // setting asks for the price-tolerance field on the deal ticket.
                    if (_session.ServerSettings.ShowPriceToleranceOnDealTicket)
                    {
                        _cachedMarketStore.UpdateMarkets(new[] { market.MarketId });
                    }

                    return new MarketOrderViewModel(market, _propertyRegistry, _dataFormatter, _eventAggregator, _traderLocalizationRegistry, quote, isBuy, origin, settings,
                        dealerActionTracker, _tradingApiService, _attachedOrdersFactory, _portfolioService, marginCalculator, _session);
                }

                case OrderFormType.Entry:
                {
                    return new EntryOrderViewModel(market, _tradingApiService, _dataFormatter, _eventAggregator, _traderLocalizationRegistry, _propertyRegistry, settings, _attachedOrdersFactory, quote, isBuy)
                    {
                        IsApplicabilityVisible = true
                    };
                }

                // The pair shares the same market and quote. The second order takes the opposite
                // direction and starts inactive, with applicability hidden and hedging disabled,
                // so the form opens with only the first order active.
                case OrderFormType.Oco:
                {
                    return new OcoOrderViewModel(market, _eventAggregator, _traderLocalizationRegistry, quote, _dataFormatter)
                    {
                        Order = new EntryOrderViewModel(market, _tradingApiService, _dataFormatter, _eventAggregator, _traderLocalizationRegistry, _propertyRegistry, settings, _attachedOrdersFactory, quote, isBuy)
                        {
                            IsApplicabilityVisible = true
                        },
                        OcoOrder = new EntryOrderViewModel(market, _tradingApiService, _dataFormatter, _eventAggregator, _traderLocalizationRegistry, _propertyRegistry, settings, _attachedOrdersFactory, quote, !isBuy)
                        {
                            IsApplicabilityVisible = false,
                            IsActive = false,
                            IsHedgeEnabled = false
                        }
                    };
                }

                default:
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// The amalgamated variant also receives the trading calculations service. The direction
        /// comes from the position, and Initialize must run before the model is returned so it
        /// holds the position and attached-order data.
        /// </summary>
        public IOrderViewModelBase CreatePosition(OpenPositionBase position, int? attachedOrderId, decimal? attachedOrderPrice, bool isAmalgamated, ApiMarketInformationDTO market,
            PriceDTO quote, OrderFormSettings settings)
        {
            var positionViewModel = isAmalgamated
                ? new AmalgamatedPositionViewModel(market, _dataFormatter, _eventAggregator, _traderLocalizationRegistry, _propertyRegistry, quote, position.IsBuy, _tradingApiService,
                    settings, _attachedOrdersFactory, _tradingCalculationsService, _portfolioService)
                : new PositionViewModel(market, _dataFormatter, _eventAggregator, _traderLocalizationRegistry, _propertyRegistry, quote, position.IsBuy, _tradingApiService, settings,
                    _attachedOrdersFactory, _portfolioService);

            positionViewModel.Initialize(position, attachedOrderId, attachedOrderPrice);

            return positionViewModel;
        }

        public IOrderViewModelBase CreatePendingOrder(PendingOrder order, int? attachedOrderId, decimal? attachedOrderPrice, ApiMarketInformationDTO market,
            PriceDTO quote,
            OrderFormSettings settings)
        {
            // OCO pending orders get their own view model type; both types take the same
            // constructor arguments.
            if (!order.IsOcoOrder)
            {
                return new PendingOrderViewModel(market, _tradingApiService, _dataFormatter, _eventAggregator, _traderLocalizationRegistry, _propertyRegistry, settings, _attachedOrdersFactory, quote, order, attachedOrderId, attachedOrderPrice);
            }

            return new PendingOcoOrderViewModel(market, _tradingApiService, _dataFormatter, _eventAggregator, _traderLocalizationRegistry, _propertyRegistry, settings, _attachedOrdersFactory, quote, order, attachedOrderId, attachedOrderPrice);
        }
    }
}
