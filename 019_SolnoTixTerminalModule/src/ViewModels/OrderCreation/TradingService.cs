/*
 * Turns trading requests from the terminal into order-form or confirmation view models, then
 * either submits them at once or shows them in a dialog. New orders and amendments go through
 * CreateModel or CreateAmendModel, which take a form from the factory and initialize it with the
 * shared _settings snapshot. SetSettings builds that snapshot in the constructor and rebuilds it,
 * followed by a publish of OrderFormSettingsChangingEvent, when the trading account is changing or
 * the server settings change. Cancel, close, reverse and removal actions first look up the order
 * or position in the portfolio service and return silently when it is missing. Global one-click
 * flags in the property registry choose between running SubmitCommand directly and showing a
 * dialog, and several of these checks keep knockout markets out of the direct path.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Helpers;
using SolnoTix;
using SolnoTix.Enums;
using GALVENO.UI.Interfaces;
using SolnoTix.Services;
using SolnoTix.Services.Constants;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Queues.Requests;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.Settings;
using SolnoTix.TerminalModule.Business.Events;
using SolnoTix.TerminalModule.Business.Notifications;
using SolnoTix.TerminalModule.Business.Queues;
using SolnoTix.TerminalModule.Business.Queues.Requests;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.Dialogs.Positions;
using SolnoTix.TerminalModule.ViewModels.Dialogs.Trading;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using SolnoTix.TerminalModule.Views;
using SolnoTix.TerminalModule.Views.OrderCreation;
using Prism.Events;
using TraderAmendment = SolnoTix.Services.DataObjects.Requests.UpdateTradeOrderRequestDTO;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public class TradingService : ITradingService
    {
        #region Fields

        /// <summary>
        /// Factories for the dialog view models; each action calls its factory once per request and
        /// configures the returned instance before showing or submitting it.
        /// </summary>
        private readonly Func<OrderFormViewModel> _getOrderFormViewModel;
        private readonly Func<CloseMarketPositionsViewModel> _getCloseMarketPositions;
        private readonly Func<CloseAllPositionsViewModel> _getCloseAllPositions;
        private readonly Func<ReverseMarketPositionsViewModel> _getReverseMarketPositions;
        private readonly Func<ReversePositionViewModel> _getReversePosition;
        private readonly Func<CancelOrderViewModel> _getCancelOrderViewModel;

        private readonly ITradingApiService _tradingApiService;
        private readonly IPortfolioService _portfolioService;
        private readonly ISession _session;
        private readonly IPropertyRegistry _propertyRegistry;
        private readonly ITraderLocalizationRegistry _localizationRegistry;
        private readonly IPriceProvider _priceProvider;
        private readonly IKpiMultipleTicketService _kpiMultipleTicketService;
        private readonly IInteractionService _interactionService;
        private readonly IEventAggregator _eventAggregator;
        private readonly ITerminalMessageVisitor _terminalMessageVisitor;

        private readonly OrderFormSettingsChangingEvent _settingsChangingEvent;
        private readonly IMarketsService _marketsService;

        /// <summary>
        /// Holds defaults only until the constructor calls SetSettings. SetSettings assigns a new
        /// instance instead of changing this one, so a form initialized earlier keeps the object it
        /// was given.
        /// </summary>
        private OrderFormSettings _settings = new OrderFormSettings();

        #endregion
        #region Constructors

        public TradingService(IPortfolioService portfolioService, ISession session, IPropertyRegistry propertyRegistry, ITraderLocalizationRegistry localizationRegistry,
            IPriceProvider priceProvider, IInteractionService interactionService, IEventAggregator eventAggregator, ITerminalMessageVisitor terminalMessageVisitor, ITradingApiService tradingApiService,
            Func<CloseMarketPositionsViewModel> getCloseMarketPositions, Func<CloseAllPositionsViewModel> getCloseAllPositions,
            Func<ReverseMarketPositionsViewModel> getReverseMarketPositions, Func<ReversePositionViewModel> getReversePosition, Func<CancelOrderViewModel> getCancelOrderViewModel, 
            Func<OrderFormViewModel> getOrderFormViewModel, IKpiMultipleTicketService kpiMultipleTicketService, 
            IMarketsService marketsService)
        {
            _portfolioService = portfolioService;
            _session = session;
            _propertyRegistry = propertyRegistry;
            _localizationRegistry = localizationRegistry;
            _priceProvider = priceProvider;
            _interactionService = interactionService;
            _eventAggregator = eventAggregator;
            _terminalMessageVisitor = terminalMessageVisitor;
            _tradingApiService = tradingApiService;

            _getCloseMarketPositions = getCloseMarketPositions;
            _getCloseAllPositions = getCloseAllPositions;
            _getReverseMarketPositions = getReverseMarketPositions;
            _getReversePosition = getReversePosition;
            _getCancelOrderViewModel = getCancelOrderViewModel;
            _getOrderFormViewModel = getOrderFormViewModel;
            _kpiMultipleTicketService = kpiMultipleTicketService;

            _marketsService = marketsService;

            // Both handlers end in RaiseSettingsChanged, so an account change or a server settings
            // change rebuilds _settings and publishes the new snapshot.
            _eventAggregator.GetEvent<TradingAccountChangingEvent>().Subscribe(OnTradingAccountChanging);
            _eventAggregator.GetEvent<ServerSettingsChangedEvent>().Subscribe(OnServerSettingsChanged);
            // The event is fetched once and kept, so RaiseSettingsChanged can publish without
            // looking it up again.
            _settingsChangingEvent = _eventAggregator.GetEvent<OrderFormSettingsChangingEvent>();

            // Builds the first snapshot without publishing it; subscribers are only told about
            // later changes.
            SetSettings();
        }

        #endregion

        #region Public methods
        public async Task CreateMarketOrder(int marketId, bool isBuy, decimal? amount, Origin origin)
        {
            // Check the origin and raise the SelectedMarkerChangedEvent if a linked order form is open
            if (origin.In(Origin.SpotRisingFallingEdit, Origin.Story))
            {
                // Only forms opened as dialogs through the interaction service are considered, and
                // the first one in linked mode is used.
                var openForms = _interactionService.OpenedDialogViewModels.OfType<IOrderFormViewModel>();
                var linkedForm = openForms.FirstOrDefault(e => e.LinkedMode);
                if (linkedForm != null)
                {
                    // The linked form is handed the new market, side, amount and origin through
                    // the event, and no new form opens; other origins, or no linked form, fall
                    // through to a fresh market order form.
                    _eventAggregator.GetEvent<SelectedMarkerChangedEvent>().Publish(new SelectedMarkerChangedEventArgs(marketId, isBuy, amount, origin));
                    return;
                }
            }

            // Market orders get no initial trigger price, and the origin is forwarded, while the
            // OCO and entry paths below leave it at Origin.Unknown.
            await CreateOrder(OrderFormType.Market, marketId, isBuy, amount, null, origin);
        }

        public async Task CreateOcoOrder(int marketId, bool isBuy, decimal? amount, decimal? initialTriggerPrice)
        {
            await CreateOrder(OrderFormType.Oco, marketId, isBuy, amount, initialTriggerPrice);
        }

        public async Task CreateEntryOrder(int marketId, bool isBuy, decimal? amount, decimal? initialTriggerPrice)
        {
            await CreateOrder(OrderFormType.Entry, marketId, isBuy, amount, initialTriggerPrice);
        }

        public void ChangeAttachedOrder(int attachedOrderId, decimal? newTriggerPrice)
        {
            // The attached order must exist and carry a ParentOrderId; otherwise nothing happens.
            var changedAttachedOrder = _portfolioService.GetPendingOrder(attachedOrderId);

            if (changedAttachedOrder == null || !changedAttachedOrder.ParentOrderId.HasValue)
            {
                return;
            }

            var parentOrderId = changedAttachedOrder.ParentOrderId.Value;
            // The parent id is tried first as a pending order and then as an open position, so an
            // attached order under either kind of parent can be changed.
            var parentOrder = _portfolioService.GetPendingOrder(parentOrderId);

            //check if parent order is pending order
            if (parentOrder != null)
            {
                // triggerPrice is null, so only the attached order's new price is applied, through
                // SetPendingOrder, on the parent's form.
                ChangeOrder(parentOrder, null, attachedOrderId, newTriggerPrice);
            }
            else
            {
                // ChangePosition returns at once on a null position, so an attached order whose
                // parent is neither pending nor open is ignored.
                var parentPosition = _portfolioService.GetOpenPosition(parentOrderId);
                ChangePosition(parentPosition, attachedOrderId, newTriggerPrice, false);
            }
        }

        /// <summary>
        /// Change Pending Order
        /// </summary>
        public void ChangePendingOrder(int orderId, decimal? triggerPrice)
        {
            var order = _portfolioService.GetPendingOrder(orderId);

            if (order == null)
            {
                return;
            }

            // Only with a trigger price can ChangeOrder submit directly in one-click edit-on-chart
            // mode; with null it always opens the dialog.
            ChangeOrder(order, triggerPrice, null, null);
        }

        public void AmendPendingOrder(int orderId)
        {
            // A null trigger price means the amend form always opens as a dialog and never submits
            // on its own.
            ChangePendingOrder(orderId, null);
        }

        public void RemoveAttachedOrder(int attachedOrderId)
        {
            var attachedOrder = _portfolioService.GetPendingOrder(attachedOrderId);

            if (attachedOrder == null || !attachedOrder.ParentOrderId.HasValue)
            {
                return;
            }

            var parentOrderId = attachedOrder.ParentOrderId.Value;
            // Stays null when the parent is neither a pending order nor an open position, and the
            // method then returns without showing anything.
            IAsyncViewModel viewModel = null;

            var parentOrder = _portfolioService.GetPendingOrder(parentOrderId);

            //If attached order is opposite to pending order
            if (parentOrder != null)
            {
                viewModel = new RemovePendingOrderAttachedOrderViewModel(attachedOrderId, parentOrder, _priceProvider, _tradingApiService, 
                                                                         _eventAggregator, _localizationRegistry, _terminalMessageVisitor, _kpiMultipleTicketService, _marketsService);
            }
            else
            {
                var parentPosition = _portfolioService.GetOpenPosition(parentOrderId);
                if (parentPosition != null)
                {
                    viewModel = new RemovePositionAttachedOrderViewModel(attachedOrderId, parentPosition, _priceProvider, _tradingApiService, 
                                                                         _eventAggregator, _localizationRegistry, _terminalMessageVisitor, _kpiMultipleTicketService);
                }
            }

            if (viewModel == null)
            {
                return;
            }

            // The market is that of the attached order. Direct submission needs one-click mode,
            // OCO cancel enabled and a non-knockout market; otherwise the user confirms first.
            var market = _marketsService.GetMarket(attachedOrder.MarketId);
            if (_propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode && _propertyRegistry.Properties.GlobalSettings.IsOcoCancelOrdersEnabled && !market.IsKnockout)
            {
                viewModel.SubmitCommand.Execute(null);
            }
            else
            {
                _interactionService.ShowAsyncConfirmation(viewModel);
            }
        }

        public void RemoveAllAttachedOrders(int orderId)
        {
            IAsyncViewModel viewModel = null;

            // orderId is tried as a pending order, then as an open position; if neither exists,
            // nothing is shown.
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
            {
                // Unlike removing a single attached order, this path has no one-click branch and
                // always asks for confirmation.
                _interactionService.ShowAsyncConfirmation(viewModel);
            }
        }

        public void CancelPendingOrder(int orderId)
        {
            var order = _portfolioService.GetPendingOrder(orderId);

            if (order == null)
            {
                return;
            }

            var viewModel = _getCancelOrderViewModel();
            // Initialize runs before both the direct submit and the confirmation, so the command
            // acts on this order.
            viewModel.Initialize(order);
            var market = _marketsService.GetMarket(order.MarketId);
            // Direct cancel needs one-click mode, OCO cancel enabled and a non-knockout market.
            if (_propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode && _propertyRegistry.Properties.GlobalSettings.IsOcoCancelOrdersEnabled && !market.IsKnockout)
            {
                viewModel.SubmitCommand.Execute();
            }
            else
            {
                _interactionService.ShowAsyncConfirmation(viewModel);
            }
        }

        public void CancelDmaPendingOrder(string orderId)
        {
            // DMA orders are keyed by a string id and have their own lookup.
            var order = _portfolioService.GetDmaPendingOrder(orderId);

            if (order == null)
            {
                return;
            }

            var viewModel = _getCancelOrderViewModel();
            viewModel.Initialize(order);

            // The same one-click check as CancelPendingOrder, but with no knockout market test.
            if (_propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode && _propertyRegistry.Properties.GlobalSettings.IsOcoCancelOrdersEnabled)
            {
                viewModel.SubmitCommand.Execute();
            }
            else
            {
                _interactionService.ShowAsyncConfirmation(viewModel);
            }
        }

        public void CloseAllPositions()
        {
            // With no positions the method returns without a dialog; this view model is never
            // submitted directly.
            if (_portfolioService.CountPositions() <= 0)
            {
                return;
            }

            var viewModel = _getCloseAllPositions();

            _interactionService.ShowAsyncConfirmation(viewModel);
        }

        public void ReversePosition(int orderId)
        {
            var position = _portfolioService.GetOpenPosition(orderId);

            if (position == null)
            {
                return;
            }

            var viewModel = _getReversePosition();

            // Amount starts at the full position size and MaxAmount caps it there; a 5-lot
            // position opens with 5 out of a maximum of 5.
            viewModel.MaxAmount = position.Amount;
            viewModel.Amount = position.Amount;
            // OrderId and TicketId pin the request to this single position, and the origin is
            // marked as ReversePosition.
            viewModel.PositionInfo = new PositionInfo
            {
                IsBuy = position.Direction == OrderDirection.Buy,
                MarketId = position.MarketId,
                OrderId = position.OrderId,
                TicketId = position.TicketId,
                Origin = Origin.ReversePosition
            };

            // This checks IsOcoTradingEnabled, not the cancel or edit flags. When it is off, the
            // form is shown as ClosePositionView.
            if (_propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode && _propertyRegistry.Properties.GlobalSettings.IsOcoTradingEnabled)
            {
                viewModel.SubmitCommand.Execute();
            }
            else
            {
                _interactionService.ShowAsyncDialog<ClosePositionView>(viewModel);
            }
        }

        public void ReverseMarketPositions(int marketId, bool isBuy)
        {
            // Takes every position in the market on the given side.
            var positions = _portfolioService.FindPositions(e => e.MarketId == marketId && e.IsBuy == isBuy);

            if (positions.IsEmpty())
            {
                return;
            }

            var viewModel = _getReverseMarketPositions();
            // For example, buy positions of 2 and 3 give a MaxAmount and Amount of 5.
            var maxAmount = positions.Sum(e => e.Amount);
            viewModel.MaxAmount = maxAmount;
            viewModel.Amount = maxAmount;
            // No OrderId or TicketId is set, so the info names only the market and the side.
            viewModel.PositionInfo = new PositionInfo
            {
                IsBuy = isBuy,
                MarketId = marketId,
                Origin = Origin.ReversePosition
            };

            if (_propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode && _propertyRegistry.Properties.GlobalSettings.IsOcoTradingEnabled)
            {
                viewModel.SubmitCommand.Execute();
            }
            else
            {
                _interactionService.ShowAsyncDialog<ClosePositionView>(viewModel);
            }
        }

        public void CloseMarketPositions(int marketId, string marketName)
        {
            var viewModel = _getCloseMarketPositions();
            // There is no early return here; a null market counts as not knockout, so it can still
            // be submitted directly.
            var market = _marketsService.GetMarket(marketId);

            viewModel.MarketId = marketId;
            viewModel.MarketName = marketName;

            if ((market == null || !market.IsKnockout) && _propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode && _propertyRegistry.Properties.GlobalSettings.IsOcoTradingEnabled)
            {
                viewModel.SubmitCommand.Execute();
            }
            else
            {
                _interactionService.ShowAsyncConfirmation(viewModel);
            }
        }

        public async Task ChangeAutoRollover(int orderId)
        {
            var position = _portfolioService.GetOpenPosition(orderId);

            if (position == null)
            {
                return;
            }

            // The update request needs a current price, so without one the toggle is dropped
            // silently.
            var price = _priceProvider.GetPrice(position.MarketId);

            if (price == null)
            {
                return;
            }

            // The request repeats the position's order, market, direction, quantity and DMA flag,
            // plus the current bid, offer and audit id. Only AutoRollover changes, flipped from
            // the position's current value.
            var traderAmmendment = new TraderAmendment
            {
                AuditId = price.AuditId,
                AutoRollover = !position.AutoRollover,
                OrderId = position.OrderId,
                MarketId = position.MarketId,
                Direction = position.Direction,
                Quantity = position.Amount,
                IsDmaMarket = position.Market.IsDMA,
                BidPrice = price.Bid,
                OfferPrice = price.Offer
            };

            try
            {
                // A response that is not accepted is reported through OnPositionUpdated; a thrown
                // exception becomes a trade error notification instead of faulting the returned
                // task.
                var response = await _tradingApiService.UpdateTrade(traderAmmendment);
                OnPositionUpdated(response);
            }
            catch (Exception e)
            {
                _eventAggregator.SendTradeErrorNotification(e.ToErrorDTO());
            }
        }

        #endregion
        #region Private methods

        private void OnServerSettingsChanged(IServerSettings settings)
        {
            RaiseSettingsChanged();
        }

        private void OnPositionUpdated(ApiTradeOrderResponseDTO dto)
        {
            // Any status other than Accepted is reported as a red card notification; accepted
            // updates produce nothing here.
            if (dto.Status != InstructionStatus.Accepted)
            {
                _eventAggregator.SendRedCardNotification(dto);
            }
        }

        private void OnTradingAccountChanging(TradingAccountChangingEventArgs args)
        {
            RaiseSettingsChanged();
        }

        private void RaiseSettingsChanged()
        {
            // SetSettings must run before Publish so subscribers get the new snapshot and not the
            // old one.
            SetSettings();
            _settingsChangingEvent.Publish(_settings);
        }

        private void SetSettings()
        {
            var settings = _session.ServerSettings;

            // IsAssociatedOrdersEnabled comes from the session alone and is true only for
            // NFA-enabled clients that are not DMA clients.
            _settings = new OrderFormSettings
            {
                IsAssociatedOrdersEnabled = _session.IsNfaEnabledClient && !_session.IsDmaClient
            };

            // The server flags are copied only when ServerSettings exists; otherwise they keep the
            // OrderFormSettings defaults.
            if (settings != null)
            {
                _settings.AccountSettingIsFifo = settings.AccountSettingIsFifo;
                _settings.AllowTrailingStop = settings.AllowTrailingStop;
                _settings.IsMT4User = settings.IsMT4User;
            }
        }

        #endregion Private methods
        #region Private methods

        public async void ChangePosition(OpenPositionBase position, int? attachedOrderId, decimal? attachedOrderPrice, bool isAmalgamated)
        {
            if (position == null)
            {
                return;
            }

            // A KPI measurement starts here. It is aborted when the change is submitted directly
            // and stopped once the dialog is shown.
            var kpiKey = _kpiMultipleTicketService.Start(KpiMetric.TradingServiceChangeOrder);

            // Uses the amend variant, which passes true as the last Initialize argument where
            // CreateModel passes false.
            var viewModel = await CreateAmendModel(position.MarketId, OrderFormType.Market);

            viewModel.SetPosition(position, attachedOrderId, attachedOrderPrice, isAmalgamated);

            // Direct submission needs an attached order price, one-click mode, edit-on-chart
            // enabled and a non-knockout position market.
            if (attachedOrderPrice.HasValue && 
                _propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode && 
                _propertyRegistry.Properties.GlobalSettings.IsOcoEditOnChartEnabled &&
                !position.Market.IsKnockout)
            {
                _kpiMultipleTicketService.Abort(kpiKey);
                viewModel.SubmitCommand.Execute();
            }
            else
            {
                ShowOrderDialog(viewModel);
                _kpiMultipleTicketService.Stop(kpiKey);
            }
        }

        private async void ChangeOrder(PendingOrder order, decimal? triggerPrice, int? attachedOrderId, decimal? attachedOrderPrice)
        {
            var kpiKey = _kpiMultipleTicketService.Start(KpiMetric.TradingServiceChangeOrder);

            // Pending order changes use CreateModel with the default Market form type, and
            // SetPendingOrder then loads the order into it.
            var viewModel = await CreateModel(order.MarketId);

            viewModel.SetPendingOrder(order, attachedOrderId, attachedOrderPrice);

            if (triggerPrice != null)
            {
                // The new trigger price goes through TruncateDecimals with the market's
                // PriceDecimalPlaces, while CreateOrder uses Market.RoundPrice instead.
                viewModel.TriggerPrice = triggerPrice.Value.TruncateDecimals(viewModel.Market.PriceDecimalPlaces);
            }

            // Only calls that carry a trigger or attached price may skip the dialog, and unlike
            // ChangePosition there is no knockout check.
            if (triggerPrice != null || attachedOrderPrice != null)
            {
                if (_propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode && _propertyRegistry.Properties.GlobalSettings.IsOcoEditOnChartEnabled)
                {
                    _kpiMultipleTicketService.Abort(kpiKey);
                    viewModel.SubmitCommand.Execute();
                    return;
                }
            }

            ShowOrderDialog(viewModel);
            _kpiMultipleTicketService.Stop(kpiKey);
        }

        private async Task CreateOrder(OrderFormType type, int marketId, bool isBuy, decimal? amount, decimal? initialTriggerPrice, Origin origin = Origin.Unknown)
        {
            var viewModel = await CreateModel(marketId, type, origin);

            // Side and amount are set before AfterModelInitialized runs, so the hook sees them.
            viewModel.IsBuy = isBuy;
            viewModel.Amount = amount;

            viewModel.OrderModel.AfterModelInitialized();

            if (initialTriggerPrice != null)
            {
                // The trigger price is applied after AfterModelInitialized, so the hook runs
                // without it.
                viewModel.TriggerPrice = viewModel.Market.RoundPrice(initialTriggerPrice.Value);
            }

            // New orders are the only path that passes true here and keeps the linked-mode
            // command.
            ShowOrderDialog(viewModel, true);
        }

        private async Task<OrderFormViewModel> CreateModel(int marketId, OrderFormType type = OrderFormType.Market, Origin origin = Origin.Unknown)
        {
            var model = _getOrderFormViewModel();

            // Forms for new orders and pending order changes are initialized with false as the
            // last argument, unlike CreateAmendModel.
            await model.Initialize(_settings, marketId, type, origin, false);

            return model;
        }

        private async Task<OrderFormViewModel> CreateAmendModel(int marketId, OrderFormType type = OrderFormType.Market, Origin origin = Origin.Unknown)
        {
            var model = _getOrderFormViewModel();

            await model.Initialize(_settings, marketId, type, origin, true);

            return model;
        }

        private void ShowOrderDialog(OrderFormViewModel model, bool showLinkCoommand = false)
        {
            if (!showLinkCoommand)
            {
                // Without the flag, LinkedModeCommand is cleared before display, so amend forms
                // are shown without a linked-mode command.
                model.LinkedModeCommand = null;
            }

            _interactionService.ShowDialog<OrderFormView>(model);
        }

        #endregion
    }
}
