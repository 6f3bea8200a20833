/*
 * Opens, amends and cancels order dialogs for the trading terminal. It looks up pending orders and
 * open positions in the portfolio service and hands view models to the interaction service.
 * Create, change and amend requests go through CreateOrder, ChangeOrder or ChangePosition. Each of
 * these gets a fresh OrderFormViewModel from CreateModel, waits for its initialization, configures
 * it and passes it to ShowOrderDialog. Removal and cancellation requests build confirmation view
 * models instead. An attached order is resolved through its ParentOrderId, which is tried first as
 * a pending order and then as an open position.
 */
using System;
using System.Threading.Tasks;
using SolnoTix;
using SolnoTix.Interfaces;
using JetBrains.Annotations;
using IxneDor.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using SolnoTix.Controls.Commands;
using SolnoTix.Services;
using IPriceProvider = SolnoTix.Services.Interfaces.IPriceProvider;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Quotes;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.TradingAdvisor;
using SolnoTix.TerminalModule.Business;
using SolnoTix.TerminalModule.Business.Notifications;
using SolnoTix.TerminalModule.Business.Services;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.Dialogs.Trading;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using SolnoTix.TerminalModule.Views.OrderCreation;
using Microsoft.Practices.Prism.Events;
using SolnoTix.TerminalModule.Business.Instruments;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public class OrderFormService : IOrderFormService
    {
        private readonly IAccountMarginService _accountMarginService;
        /// <summary>
        /// Held as a factory and called in CreateModel, so each order form is a new instance.
        /// </summary>
        private readonly Func<OrderFormViewModel> _getOrderFormViewModel;
        private readonly IPerformanceService _performanceService;
        private readonly ITradingCalculationsService _calculationsService;
        private readonly IPortfolioService _portfolioService;
        private readonly ISessionManager _sessionManager;
        private readonly IPropertyRegistry _propertyRegistry;
        private readonly IDataFormatter _dataFormatter;
        private readonly IMarketsService _marketsService;
        private readonly ITraderLocalizationRegistry _localizationRegistry;
        private readonly IPriceProvider _priceProvider;
        private readonly IInteractionService _interactionService;
        private readonly IEventAggregator _eventAggregator;
        private readonly ITerminalMessageVisitor _terminalMessageVisitor;
        private readonly ITerminalViewModelFactory _objectFactory;
        private readonly ITradingAdvisorService _tradingAdvisorService;
        private readonly Func<IInstrumentService> _getInstrumentService;
        private readonly ITradingApiService _tradingApiService;
        private readonly IKpiMultipleTicketService _kpiMultipleTicketService;
        /// <summary>
        /// Takes a position id. Whether it can run is decided by CanAmendPositionCommand. Running
        /// it opens the amend form through OnAmendPositionCommand, and an id with no open position
        /// does nothing.
        /// </summary>
        public IDelegateCommand<int> AmendPositionCommand { get; private set; }

        /// <summary>
        /// Fourteen of the parameters are checked and throw ArgumentNullException naming the
        /// parameter. tradingApiService and kpiMultipleTicketService are also stored unchecked, and
        /// in this class they are only passed on to the removal view models.
        /// </summary>
        public OrderFormService(IPortfolioService portfolioService, ISessionManager sessionManager,
            IPropertyRegistry propertyRegistry, IDataFormatter dataFormatter, IMarketsService marketsService,
            ITraderLocalizationRegistry localizationRegistry, IPriceProvider priceProvider,
            IInteractionService interactionService, IEventAggregator eventAggregator,
            ITerminalMessageVisitor terminalMessageVisitor, ITerminalViewModelFactory objectFactory,
            [NotNull] ITradingAdvisorService tradingAdvisorService,
            Func<IInstrumentService> getInstrumentService, IAccountMarginService accountMarginService, Func<OrderFormViewModel> getOrderFormViewModel,
            [NotNull] IPerformanceService performanceService, [NotNull] ITradingCalculationsService calculationsService,
            ITradingApiService tradingApiService, IKpiMultipleTicketService kpiMultipleTicketService)
        {
            if (portfolioService == null) throw new ArgumentNullException("portfolioService");
            if (sessionManager == null) throw new ArgumentNullException("sessionManager");
            if (propertyRegistry == null) throw new ArgumentNullException("propertyRegistry");
            if (dataFormatter == null) throw new ArgumentNullException("dataFormatter");
            if (marketsService == null) throw new ArgumentNullException("marketsService");
            if (localizationRegistry == null) throw new ArgumentNullException("localizationRegistry");
            if (priceProvider == null) throw new ArgumentNullException("priceProvider");
            if (interactionService == null) throw new ArgumentNullException("interactionService");
            if (eventAggregator == null) throw new ArgumentNullException("eventAggregator");
            if (objectFactory == null) throw new ArgumentNullException("objectFactory");
            if (tradingAdvisorService == null) throw new ArgumentNullException("tradingAdvisorService");
            if (getInstrumentService == null) throw new ArgumentNullException("getInstrumentService");
            if (performanceService == null) throw new ArgumentNullException("performanceService");
            if (calculationsService == null) throw new ArgumentNullException("calculationsService");

            _portfolioService = portfolioService;
            _sessionManager = sessionManager;
            _propertyRegistry = propertyRegistry;
            _dataFormatter = dataFormatter;
            _marketsService = marketsService;
            _localizationRegistry = localizationRegistry;
            _priceProvider = priceProvider;
            _interactionService = interactionService;
            _eventAggregator = eventAggregator;
            _terminalMessageVisitor = terminalMessageVisitor;
            _objectFactory = objectFactory;
            _tradingAdvisorService = tradingAdvisorService;
            _getInstrumentService = getInstrumentService;
            // accountMarginService, getOrderFormViewModel and terminalMessageVisitor are stored
            // without a null check. A null factory here only fails later, when CreateModel invokes
            // it.
            _accountMarginService = accountMarginService;
            _getOrderFormViewModel = getOrderFormViewModel;
            _performanceService = performanceService;
            _calculationsService = calculationsService;
            _tradingApiService = tradingApiService;
            _kpiMultipleTicketService = kpiMultipleTicketService;

            // Built after every field is assigned, because its execute and can-execute handlers
            // read _portfolioService and _sessionManager.
            AmendPositionCommand = new DelegateCommandEx<int>(OnAmendPositionCommand, CanAmendPositionCommand);
        }

        public void CreateMarketOrder(int marketId, bool isBuy, decimal? amount, Origin tradeOrigin)
        {
            // Market orders pass no initial trigger price and are the only form type that forwards
            // a caller-supplied trade origin. OCO and entry forms always use Origin.Unknown.
            CreateOrder(OrderFormType.Market, marketId, isBuy, amount, null, tradeOrigin);
        }

        /// <summary>
        /// The initial trigger price is forwarded here and rounded to the market's price precision
        /// in CreateOrder.
        /// </summary>
        public void CreateOcoOrder(int marketId, bool isBuy, decimal? amount, decimal? initialTriggerPrice)
        {
            CreateOrder(OrderFormType.Oco, marketId, isBuy, amount, initialTriggerPrice);
        }

        public void CreateEntryOrder(int marketId, bool isBuy, decimal? amount, decimal? initialTriggerPrice)
        {
            CreateOrder(OrderFormType.Entry, marketId, isBuy, amount, initialTriggerPrice);
        }

        /// <summary>
        /// attachedOrderId names the child order. An unknown id, or an order with no parent, is
        /// ignored without any message.
        /// </summary>
        public void ChangeAttachedOrder(int attachedOrderId, decimal? newTriggerPrice)
        {
            var attachedOrder = _portfolioService.GetPendingOrder(attachedOrderId);
            if (attachedOrder == null || attachedOrder.ParentOrderId == null)
                return;

            var orderId = attachedOrder.ParentOrderId.Value;
            var order = _portfolioService.GetPendingOrder(orderId);
            if (order != null)
            {
                // The parent's trigger price is passed as null so SetPendingOrder's loaded value
                // stands, and newTriggerPrice goes to the attached order instead.
                ChangeOrder(order, null, attachedOrderId, newTriggerPrice);
                return;
            }
            // The parent is not pending, so its id is treated as an open position id. If no
            // position matches, ChangePosition receives null and returns without showing anything.
            ChangePosition(_portfolioService.GetOpenPosition(orderId), attachedOrderId, newTriggerPrice);
        }

        /// <summary>
        /// An id with no pending order is ignored. A non-null triggerPrice overrides the order's
        /// loaded trigger once the form is set up.
        /// </summary>
        public void ChangePendingOrder(int orderId, decimal? triggerPrice)
        {
            var order = _portfolioService.GetPendingOrder(orderId);
            if (order == null)
                return;

            ChangeOrder(order, triggerPrice, null, null);
        }

        public void AmendPendingOrder(int orderId)
        {
            // A null trigger price leaves the form with whatever price SetPendingOrder loaded from
            // the order.
            ChangePendingOrder(orderId, null);
        }

        /// <summary>
        /// The parent is resolved the same way as in ChangeAttachedOrder. If the parent is neither
        /// a pending order nor an open position, no confirmation is shown.
        /// </summary>
        public void RemoveAttachedOrder(int attachedOrderId)
        {
            var attachedOrder = _portfolioService.GetPendingOrder(attachedOrderId);
            if (attachedOrder == null || attachedOrder.ParentOrderId == null)
                return;

            var orderId = attachedOrder.ParentOrderId.Value;
            IAsyncViewModel viewModel = null;
            var pendingOrder = _portfolioService.GetPendingOrder(orderId);
            if (pendingOrder != null)
            {
                // The pending-order variant also receives _marketsService, which the position
                // variant does not take.
                viewModel = new RemovePendingOrderAttachedOrderViewModel(attachedOrderId, pendingOrder, _priceProvider, _tradingApiService,
                    _eventAggregator, _localizationRegistry, _terminalMessageVisitor, _kpiMultipleTicketService, _marketsService);
            }
            else
            {
                var position = _portfolioService.GetOpenPosition(orderId);
                if (position != null)
                {
                    viewModel = new RemovePositionAttachedOrderViewModel(attachedOrderId, position, _priceProvider, _tradingApiService,
                        _eventAggregator, _localizationRegistry, _terminalMessageVisitor, _kpiMultipleTicketService);
                }
            }

            if (viewModel != null)
                _interactionService.ShowAsyncConfirmation(viewModel, false);
        }

        /// <summary>
        /// Unlike RemoveAttachedOrder, orderId here is already the parent's id, so no child lookup
        /// happens.
        /// </summary>
        public void RemoveAllAttachedOrders(int orderId)
        {
            IAsyncViewModel viewModel = null;
            var pendingOrder = _portfolioService.GetPendingOrder(orderId);
            if (pendingOrder != null)
            {
                viewModel = new RemovePendingOrderAttachedOrdersViewModel(pendingOrder, _priceProvider, _tradingApiService,
                    _eventAggregator, _localizationRegistry, _terminalMessageVisitor, _kpiMultipleTicketService, _marketsService);
            }
            else
            {
                var position = _portfolioService.GetOpenPosition(orderId);
                if (position != null)
                {
                    viewModel = new RemovePositionAttachedOrdersViewModel(position, _priceProvider, _tradingApiService,
                        _eventAggregator, _localizationRegistry, _terminalMessageVisitor, _kpiMultipleTicketService);
                }
            }

            if (viewModel != null)
                _interactionService.ShowAsyncConfirmation(viewModel, false);
        }

        /// <summary>
        /// An unknown id shows nothing. The factory-made model is initialized with the order before
        /// it is shown.
        /// </summary>
        public void CancelPendingOrder(int orderId)
        {
            var order = _portfolioService.GetPendingOrder(orderId);
            if (order == null)
                return;

            var model = _objectFactory.CreateCancelOrderViewModel();
            model.Initialize(order);
            _interactionService.ShowAsyncConfirmation(model, false);
        }

        /// <summary>
        /// The orderId argument is not used. The result depends only on the active client account's
        /// IsNfaEnabledClient flag, so the command is disabled for such accounts.
        /// </summary>
        private bool CanAmendPositionCommand(int orderId)
        {
            return !_sessionManager.ActiveClientAccount.IsNfaEnabledClient;
        }

        private void OnAmendPositionCommand(int positionId)
        {
            ChangePosition(_portfolioService.GetOpenPosition(positionId));
        }

        /// <summary>
        /// Because this is async void, callers return before the dialog appears, and exceptions
        /// from CreateModel are not returned to them. A null position returns before any model is
        /// built.
        /// </summary>
        private async void ChangePosition(OpenPositionBase position, int? attacherOrderId = null, decimal? attacherOrderPrice = null)
        {
            if (position == null)
                return;

            var model = await CreateModel(position.MarketId);
            // SetPosition runs after the awaited initialization, so it works on a model whose
            // market is already set up. The attached order id and price are passed through
            // unchanged.
            model.SetPosition(position, attacherOrderId, attacherOrderPrice, false);
            ShowOrderDialog(model);
        }

        /// <summary>
        /// order must be non-null, because order.MarketId is read at once. The public callers check
        /// for null before they call.
        /// </summary>
        private async void ChangeOrder(PendingOrder order, decimal? triggerPrice, int? attacherOrderId = null, decimal? attacherOrderPrice = null)
        {
            var model = await CreateModel(order.MarketId);
            model.SetPendingOrder(order, attacherOrderId, attacherOrderPrice);

            // The price is applied after SetPendingOrder so it overrides the loaded trigger. For
            // example, ChangePendingOrder(42, 1.2345m) loads order 42 and then sets TriggerPrice
            // to 1.2345. Unlike CreateOrder, this price is not rounded.
            if (triggerPrice != null)
                model.TriggerPrice = triggerPrice;
            ShowOrderDialog(model);
        }

        /// <summary>
        /// Direction and amount are set before AfterModelInitialized is called. A non-null initial
        /// trigger price is applied only after that call.
        /// </summary>
        private async void CreateOrder(OrderFormType type, int marketId, bool isBuy, decimal? amount, decimal? initialTriggerPrice, Origin tradeOrigin = Origin.Unknown)
        {
            var model = await CreateModel(marketId, type,tradeOrigin);
            model.IsBuy = isBuy;
            model.Amount = amount;
            model.OrderModel.AfterModelInitialized();

            if (initialTriggerPrice != null)
                model.TriggerPrice = model.Market.RoundPrice(initialTriggerPrice.Value);

            ShowOrderDialog(model);
        }

        /// <summary>
        /// Each call gets a new view model from the factory and a new OrderFormSettings. The
        /// defaults, a market form with Origin.Unknown, are what the change paths use before
        /// SetPosition or SetPendingOrder reconfigure the model.
        /// </summary>
        private async Task<OrderFormViewModel> CreateModel(int marketId, OrderFormType type = OrderFormType.Market, Origin tradeOrigin = Origin.Unknown)
        {
            var model = _getOrderFormViewModel();
            // Awaited so that callers configure the model only after it has been initialized for
            // marketId.
            await model.Initialize(new OrderFormSettings(), marketId, type, tradeOrigin);
            return model;
        }

        private void ShowOrderDialog(OrderFormViewModel model)
        {
            // Shows OrderFormView bound to the configured model, passing the same false flag that
            // the confirmation calls in this class pass.
            _interactionService.ShowAsyncDialog<OrderFormView>(model, false);
        }
    }
}
