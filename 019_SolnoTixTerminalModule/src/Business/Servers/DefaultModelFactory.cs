/*
 * Builds the view models for the position dialogs (reverse, close and close all), the cancel-order
 * dialog, OCO entry orders, closed-position history and order history, handing each of them the
 * services captured in the constructor. Every position and cancel-order dialog gets a fresh dealer
 * action tracker from CreateDealerActionTracker. Each of these dialogs also invokes the instrument
 * service delegate at creation time, except the close-all and close-market dialogs, which take no
 * instrument service. Closed positions are built in two stages: the constructor creates the
 * object, then InitClosedPositionViewModel fills it from its closing trade and appends one
 * OpeningOrderViewModel per opening trade. Several members are virtual, so a subclass can change
 * how orders, trackers and history rows are built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolnoTix.TerminalModule.Business.Instruments;
using IxneDor.Interfaces;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Interfaces;
using IxneDor.Collections;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects;
using IPriceProvider = SolnoTix.Services.Interfaces.IPriceProvider;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Quotes;
using JetBrains.Annotations;
using Microsoft.Practices.Prism.Events;
using SolnoTix.TerminalModule.Business.Notifications;
using SolnoTix.TerminalModule.Business.Services;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels;
using SolnoTix.TerminalModule.ViewModels.Dialogs;
using SolnoTix.TerminalModule.ViewModels.Dialogs.Positions;
using SolnoTix.TerminalModule.ViewModels.Dialogs.Trading;
using SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using SolnoTix.TerminalModule.ViewModels.Lists.Orders;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders;
using SolnoTix.Services.Server.Clients;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using XS = SolnoTix.Services.DataObjects;

namespace SolnoTix.TerminalModule.Business.Servers
{
    /// <summary>
    /// Builds dialog and list view models for positions and orders, passing them the shared
    /// services and a dealer action tracker of their own.
    /// </summary>
    internal class DefaultModelFactory : ITerminalViewModelFactory
    {
        #region Services

        /// <summary>
        /// Protected so that subclasses overriding the virtual factory methods can pass these same
        /// services to the view models they build.
        /// </summary>
        protected readonly IPriceProvider PriceProvider;        
        protected readonly IMarketsService MarketsService;
        protected readonly IPortfolioService PortfolioService;        
        protected readonly IInteractionService InteractionService;        
        protected readonly IEventAggregator EventAggregator;        
        protected readonly SolnoTix.Services.Interfaces.ISession SessionManager;        
        protected readonly IDataFormatter DataFormatter;        
        protected readonly ILocalizationRegistry LocalizationRegistry;        
        protected readonly IPropertyRegistry PropertyRegistry;

        private readonly ITerminalMessageVisitor _terminalMessageVisitor;
        /// <summary>
        /// This is a delegate, not an instance: it is invoked on every view model creation, so each
        /// dialog receives whatever instance it yields at that moment, not one fixed at
        /// construction.
        /// </summary>
        private readonly Func<IInstrumentService> _instrumentService;
        private readonly IPerformanceService _performanceService;
        private readonly ITradingCalculationsService _calculationsService;       
        /// <summary>
        /// This holds the same object as LocalizationRegistry, typed as
        /// ITraderLocalizationRegistry, which the OCO, entry order and order history view models
        /// take.
        /// </summary>
        private readonly ITraderLocalizationRegistry _localizationRegistry;
        private readonly ITradingApiService _tradingApiService;
        private readonly IAttachedOrdersFactory _attachedOrdersFactory;

        #endregion

        /// <summary>
        /// Creates new instance of DefaultModelFactory.
        /// </summary>
        /// <exception cref="ArgumentNullException"/>      
        public DefaultModelFactory([NotNull]IInteractionService interactionService,                                   
                                   [NotNull]IPriceProvider priceProvider,                                   
                                   [NotNull]IMarketsService marketsService,
                                   [NotNull]IDataFormatter dataFormatter,                                   
                                   [NotNull]ITraderLocalizationRegistry localizationRegistry,                                   
                                   [NotNull]IPortfolioService portfolioService,                                   
                                   [NotNull]IEventAggregator eventAggregator,                                   
                                   [NotNull]SolnoTix.Services.Interfaces.ISession sessionManager,
                                   [NotNull]IPropertyRegistry propertyRegistry,                                   
                                   [NotNull]ITerminalMessageVisitor terminalMessageVisitor,
                                   Func<IInstrumentService> instrumentService,                                   
                                   [NotNull]IPerformanceService performanceService,
                                   [NotNull]ITradingCalculationsService calculationsService,
                                   [NotNull]ITradingApiService tradingApiService,
                                   [NotNull]IAttachedOrdersFactory attachedOrdersFactory)
        {
            // The checks run in parameter order, so the exception names the first null dependency
            // met. The checks end before any field is assigned.
            if (interactionService == null) throw new ArgumentNullException("interactionService");
            if (priceProvider == null) throw new ArgumentNullException("priceProvider");            
            if (marketsService == null) throw new ArgumentNullException("marketsService");
            if (dataFormatter == null) throw new ArgumentNullException("dataFormatter");
            if (localizationRegistry == null) throw new ArgumentNullException("localizationRegistry");
            if (portfolioService == null) throw new ArgumentNullException("portfolioService");            
            if (eventAggregator == null) throw new ArgumentNullException("eventAggregator");            
            if (sessionManager == null) throw new ArgumentNullException("sessionManager");
            if (propertyRegistry == null) throw new ArgumentNullException("propertyRegistry");
            if (terminalMessageVisitor == null) throw new ArgumentNullException("terminalMessageVisitor");
            if (performanceService == null) throw new ArgumentNullException("performanceService");
            if (calculationsService == null) throw new ArgumentNullException("calculationsService");


            InteractionService = interactionService;            
            PriceProvider = priceProvider;            
            MarketsService = marketsService;
            DataFormatter = dataFormatter;
            LocalizationRegistry = localizationRegistry;
            PortfolioService = portfolioService;            
            EventAggregator = eventAggregator;            
            SessionManager = sessionManager;
            PropertyRegistry = propertyRegistry;
            _terminalMessageVisitor = terminalMessageVisitor;
            _instrumentService = instrumentService;
            _performanceService = performanceService;
            _calculationsService = calculationsService;
            _tradingApiService = tradingApiService;
            _attachedOrdersFactory = attachedOrdersFactory;
            // The one registry argument is stored in both registry fields, one for each interface
            // type.
            _localizationRegistry = localizationRegistry;
        }
        
        /// <summary>
        /// Resource key to order id column.
        /// </summary>
        public virtual string TicketIdKey
        {
            // This returns a fixed resource key, not display text. It is virtual, so a subclass
            // can point the order id column at a different key.
            get { return "PendingOrders_OrderIdColumn"; }
        }
        
        /// <summary>
        /// Returns typed ReverseMarketPositionsViewModel.
        /// </summary>
        public ReverseMarketPositionsViewModel CreateReverseMarketPositionsViewModel()
        {
            // Like the other position dialogs, this gets its own new tracker, not shared with
            // other dialogs, and an instrument service taken from the delegate at this call.
            return new ReverseMarketPositionsViewModel(PriceProvider, DataFormatter,
                LocalizationRegistry, PortfolioService, EventAggregator, _terminalMessageVisitor,
                CreateDealerActionTracker(), _instrumentService(), _performanceService, _tradingApiService, MarketsService);
        }

        /// <summary>
        /// Returns typed ReversePositionViewModel.
        /// </summary>
        public ReversePositionViewModel CreateReversePositionViewModel()
        {
            return new ReversePositionViewModel(PriceProvider, DataFormatter,
                LocalizationRegistry, PortfolioService, EventAggregator, _terminalMessageVisitor,
                CreateDealerActionTracker(), _instrumentService(), _performanceService, _tradingApiService, MarketsService);
        }

        /// <summary>
        /// Returns typed ClosePositionViewModel.
        /// </summary>
        public ClosePositionViewModel CreateClosePositionViewModel()
        {
            // The single-position close dialog takes the same services as the reverse dialogs, but
            // in a different argument order.
            return new ClosePositionViewModel(PriceProvider, DataFormatter, LocalizationRegistry, EventAggregator,
                _terminalMessageVisitor, CreateDealerActionTracker(), PortfolioService, _instrumentService(), _performanceService, _tradingApiService, MarketsService);
        }

        /// <summary>
        /// Returns typed CloseAllPositionsViewModel.
        /// </summary>
        public CloseAllPositionsViewModel CreateCloseAllPositionsViewModel()
        {
            // Unlike the single-position dialogs, this one and CloseMarketPositionsViewModel
            // receive no data formatter, instrument service or performance service.
            return new CloseAllPositionsViewModel(PriceProvider, LocalizationRegistry, PortfolioService, EventAggregator,
                _terminalMessageVisitor, CreateDealerActionTracker(), _tradingApiService, MarketsService);
        }

        /// <summary>
        /// Returns typed ClosePositionsViewModel.
        /// </summary>
        public ClosePositionsViewModel CreateClosePositionsViewModel()
        {
            return new ClosePositionsViewModel(PriceProvider, DataFormatter, LocalizationRegistry, EventAggregator,
                _terminalMessageVisitor, CreateDealerActionTracker(), PortfolioService, _instrumentService(), _performanceService, _tradingApiService, MarketsService);
        }

        /// <summary>
        /// Returns typed CloseMarketPositionsViewModel.
        /// </summary>
        public CloseMarketPositionsViewModel CreateCloseMarketPositionsViewModel()
        {
            return new CloseMarketPositionsViewModel(PriceProvider, LocalizationRegistry, PortfolioService, EventAggregator,
                _terminalMessageVisitor, CreateDealerActionTracker(), _tradingApiService, MarketsService);
        }
       
        /// <summary>
        /// Creates Oco OrderViewModel.
        /// </summary>
        public virtual OcoOrderViewModel CreateOcoOrderViewModel(ApiMarketInformationDTO market, PriceDTO quote, bool isBuy, OrderFormSettings settings)
        {
            // Two entry orders share the market, quote and settings but face opposite directions:
            // with isBuy true, Order buys and OcoOrder sells. Only the primary order shows its
            // applicability setting, and the counter order starts inactive. No dealer action
            // tracker is created for OCO orders.
            return new OcoOrderViewModel(market, EventAggregator, _localizationRegistry, quote, DataFormatter)
            {                
                Order = new EntryOrderViewModel(market, _tradingApiService, DataFormatter, EventAggregator,
                     _localizationRegistry, PropertyRegistry, settings, _attachedOrdersFactory, quote, isBuy)
                {
                   IsApplicabilityVisible = true
                },

                OcoOrder = new EntryOrderViewModel(market, _tradingApiService, DataFormatter, EventAggregator,
                    _localizationRegistry, PropertyRegistry, settings, _attachedOrdersFactory, quote, !isBuy)
                {
                    IsApplicabilityVisible = false,
                    IsActive = false
                }
            };
        }

        /// <summary>
        /// Creates Closed Position ViewModel.
        /// </summary>
        public ClosedPositionViewModel CreateClosedPositionViewModel(ApiMarketInformationDTO market, XS.ApiTradeHistoryDTO order, IList<XS.ApiTradeHistoryDTO> openingOrders)
        {
            // ClosedPositionViewModel is passed on to InitOpenPositionViewModel, so it is filled
            // the same way as an OpeningOrderViewModel. The virtual InitClosedPositionViewModel
            // does the filling.
            var res = new ClosedPositionViewModel(DataFormatter, LocalizationRegistry, market);
            InitClosedPositionViewModel(DataFormatter, LocalizationRegistry, market, order, openingOrders, res);
            return res;            
        }        

        /// <summary>
        /// Returns typed OrderHistoryViewModel.
        /// </summary>
        public virtual OrderHistoryViewModel CreateOrderHistoryViewModel(ApiMarketInformationDTO market, XS.ApiStopLimitOrderHistoryDTO order)
        {
            // TicketId is the order id as text; for example, an OrderId of 123 gives "123".
            return new OrderHistoryViewModel(DataFormatter, _localizationRegistry, market, order)
                        {
                            TicketId = order.OrderId.ToString()
                        };
        }

        /// <summary>
        /// Initialize Terminal Chart Bootstrapper.
        /// </summary>
        public virtual void Initialize(TerminalChartBootstrapper bootstrapper)
        {
        }
        
        /// <summary>
        /// Initializes position attached order's model.
        /// </summary>
        public virtual void Initialize(PositionAttachedOrderViewModel model, bool isStop, OrderDirection direction, DateTime lastUpdateDate,
                                        IAttachedOrderDetailsBase order)
        {
            // The order's own fields are copied; direction and lastUpdateDate come from the
            // caller, not from the order.
            model.OrderId = order.OrderId;
            model.Direction = direction;
            model.IsGuaranteed = order.Guaranteed;
            model.IsTrailing = order.IsTrailing;
            // TriggerPrice goes to exactly one of Stop or Limit, and the other is null. With
            // isStop true and a trigger of 1.25, Stop is 1.25 and Limit is null; with isStop
            // false, Limit is 1.25 and Stop is null.
            model.Stop = isStop ? order.TriggerPrice : (decimal?)null;
            model.Limit = isStop ? (decimal?)null : order.TriggerPrice;
            model.LastUpdateDate = lastUpdateDate;
            model.Amount = order.Amount;
            model.TicketId = order.OrderId.ToString();
        }

        /// <summary>
        /// Create dealer action tracker.
        /// </summary> 
        public virtual IDealerActionTracker CreateDealerActionTracker(ITradeDialogViewModel parentDialog = null)
        {
            // ParentDialog defaults to null. Every dialog built in this class calls this method
            // without arguments, so their trackers have no parent dialog.
            return new DealerActionTracker(EventAggregator, InteractionService, LocalizationRegistry) { ParentDialog = parentDialog };
        }

        /// <summary>
        /// Create Cancel Order Dialog model.
        /// </summary>
        public virtual CancelOrderViewModel CreateCancelOrderViewModel()
        {
            // The cancel-order dialog gets its own tracker, just as the position dialogs do.
            return new CancelOrderViewModel(LocalizationRegistry, _tradingApiService, EventAggregator,
                _terminalMessageVisitor, CreateDealerActionTracker(), MarketsService);
        }

        /// <summary>
        /// Initializes ClosedPositionViewModel and its opening orders.
        /// </summary>
        protected virtual void InitClosedPositionViewModel(IDataFormatter dataFormatter, ILocalizationRegistry localizationRegistry, 
                                                            ApiMarketInformationDTO market, XS.ApiTradeHistoryDTO order,
                                                            IList<XS.ApiTradeHistoryDTO> openingOrders, ClosedPositionViewModel res)
        {
            // The closed position is filled from its closing trade first; a null trade leaves it
            // unfilled, but opening trades are still added. With an empty list the method returns
            // early, and OpeningOrders keeps whatever the constructor put there.
            InitOpenPositionViewModel(order, res);
            if (openingOrders.Count == 0) return;
            
            // Each opening trade is mapped to its own OpeningOrderViewModel, built with the same
            // formatter, registry and market as the closed position.
            var openingOrderViewModels = openingOrders.Select(o => CreateOpeningOrderViewModel(dataFormatter, localizationRegistry, market, o));
            res.OpeningOrders.AddRange(openingOrderViewModels);      
        }

        /// <summary>
        /// Creates OpeningOrderViewModel.
        /// </summary>
        private OpeningOrderViewModel CreateOpeningOrderViewModel(IDataFormatter dataFormatter, ILocalizationRegistry localizationRegistry, 
                                                                    ApiMarketInformationDTO market, XS.ApiTradeHistoryDTO openOrder)
        {
            // This uses the same virtual InitOpenPositionViewModel as the closed position, so an
            // override changes both the position row and its opening-order rows.
            var res = new OpeningOrderViewModel(dataFormatter, localizationRegistry, market);            
            InitOpenPositionViewModel(openOrder, res);            
            return res;
        }

        /// <summary>
        /// Init OpeningOrderViewModel.
        /// </summary>
        protected virtual void InitOpenPositionViewModel(XS.ApiTradeHistoryDTO openOrder, OpeningOrderViewModel res)
        {
            // A null trade leaves every property at its constructed value instead of throwing.
            if (openOrder == null)
                return;

            res.MarketId = openOrder.MarketId;
            res.MarketName = openOrder.MarketName;            
            // Any direction other than Buy is shown as a sell.
            res.IsBuy = openOrder.Direction == OrderDirection.Buy;
            // Amount is taken from the trade's original quantity.
            res.Amount = openOrder.OriginalQuantity;
            res.Price = openOrder.Price;
            // The order id is stored as text, in the same form as the TicketId strings set
            // elsewhere in this factory.
            res.OrderId = openOrder.OrderId.ToString();    
            res.ExecutedDate = openOrder.ExecutedDateTimeUtc;
            res.RealisedPnl = openOrder.RealisedPnl;
            res.RealisedPnlCurrency = openOrder.RealisedPnlCurrency;
            res.ChangedDate = openOrder.LastChangedDateTimeUtc;
            res.Type = openOrder.Type;
        }
    }
}
