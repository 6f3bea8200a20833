/*
 * Keeps the chart's object collection in step with the alerts, open positions, pending orders and
 * indicator orders that belong to the chart's market. The constructor subscribes to change
 * notifications, and each handler re-runs one Update method for its kind of data. Each Update
 * method builds the missing balloons first, then calls the generic Synchronize to remove stale
 * objects, refresh survivors, add the new ones and optionally run a final pass. SynchronizeAll
 * runs every Update method in one go, and Unsubscribe must be called to detach the handlers that
 * the constructor attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.Business.Events;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart
{
    public partial class ExternalObjectSynchronizer
    {
        /// <summary>
        /// Supplies the market id, the frames, the chart object collection, the indicator order
        /// manager and the draw requestor read throughout this class.
        /// </summary>
        private readonly ITerminalChartViewModel _model;
        private readonly IAlertService _alertService;
        private readonly IPortfolioService _portfolioService;
        private readonly IEventAggregator _eventAggregator;
        private readonly ITradingCalculationsService _tradingCalculationsService;
        /// <summary>
        /// Cleared by Unsubscribe together with the event detach.
        /// </summary>
        private readonly List<BalloonObject> _balloonsToInitialize;
        /// <summary>
        /// Raised by SynchronizeAll before the full pass.
        /// </summary>
        private bool _isBalloonsInitializationRequired;

        public ExternalObjectSynchronizer(
            InstrumentChartViewModel model,
            IAlertService alertService,
            IPortfolioService portfolioService,
            IEventAggregator eventAggregator,
            ITradeObjectManipulator tradeObjectManipulator,
            ITradingCalculationsService tradingCalculationsService)
        {
            _model = model;
            _alertService = alertService;
            _portfolioService = portfolioService;
            _eventAggregator = eventAggregator;
            TradeObjectManipulator = tradeObjectManipulator;
            _tradingCalculationsService = tradingCalculationsService;
            _balloonsToInitialize = new List<BalloonObject>();

            // Handlers are attached at construction, so updates can start as soon as any
            // subscribed event fires; Unsubscribe is the matching teardown.
            SubscribeEvents();
        }

        private int MarketId => _model.MarketId;
        /// <summary>
        /// Re-evaluated on every access; First throws InvalidOperationException when the model has
        /// no Bars frame, so every balloon factory here needs one to exist.
        /// </summary>
        private Guid MainFrameId => _model.Frames.First(p => p.Type == FrameType.Bars).Id;
        private IChartObjectCollection Objects => _model.Objects;
        public ITradeObjectManipulator TradeObjectManipulator { get; }

        public void Unsubscribe()
        {
            UnsubscribeEvents();
            _balloonsToInitialize.Clear();
        }

        /// <summary>
        /// Passes false for initializeImmediately to the three updates that accept it;
        /// UpdateIndicatorOrders takes no such flag.
        /// </summary>
        public void SynchronizeAll()
        {
            _isBalloonsInitializationRequired = true;

            UpdateAlerts(false);
            UpdatePositions(false);
            UpdatePendingOrders(false);
            UpdateIndicatorOrders();
        }

        #region Events

        private void OnOpenPositionsSnapshotChanged(OpenPosition[] obj)
        {
            UpdatePositions();
        }

        private void OnPendingOrdersSnapshotChanged(PendingOrdersSnapshotChangedEventArgs args)
        {
            UpdatePendingOrders();
        }

        private void OnAlertListChanged(Alert[] obj)
        {
            UpdateAlerts();
        }

        private void OnIndicatorOrdersChanged(object sender, EventArgs e)
        {
            UpdateIndicatorOrders();
        }

        #endregion

        #region Balloon Update Methods

        private void UpdateIndicatorOrders()
        {
            var orders = _model.IndicatorOrderManager.ListAll();
            // Removes balloons whose order id is gone from the manager and re-points each
            // surviving balloon at its current order object.
            Synchronize(GetNewIndicatorOrders(orders), p => orders.Any(o => o.Id == p.OrderId), p => p.Order = orders.FirstOrDefault(o => o.Id == p.OrderId));
        }

        /// <summary>
        /// Runs three passes over the same filtered position set: per-position balloons,
        /// amalgamated balloons and knockout level balloons.
        /// </summary>
        private void UpdatePositions(bool initializeImmediately = true)
        {
            var positions = _portfolioService.FindPositions(p => p.MarketId == MarketId);
            // Per-position balloons are matched by OrderId, so a position keeps its balloon across
            // updates and only its Position, draw requestor and amalgamate flag getter are
            // refreshed.
            Synchronize(
                GetNewPositions(positions, initializeImmediately),
                p => positions.Any(o => o.OrderId == p.OrderId),
                balloon =>
                {
                    balloon.DrawRequestor = _model.DrawRequestor;
                    balloon.ShowAmalgamatePositions = () => _model.ShowAmalgamatePositions;
                    balloon.Position = positions.FirstOrDefault(o => o.OrderId == balloon.OrderId);
                });

            // The existence predicate is always false, so every amalgamated balloon is removed and
            // a fresh set is added on each call.
            Synchronize(
                GetNewAmalgamatePositions(positions, initializeImmediately),
                p => false,
                balloon => { balloon.ShowAmalgamatePositions = () => _model.ShowAmalgamatePositions; });

            // Same always-false predicate: knockout level balloons are fully rebuilt on each call.
            Synchronize(
                GetKnockoutLevelBalloons(positions, initializeImmediately),
                p => false);
        }

        private void UpdatePendingOrders(bool initializeImmediately = true)
        {
            PendingOrder[] pendingOrders = _portfolioService.GetPendingOrders().Where(p => p.MarketId == MarketId).ToArray();
            // Orders with a parent id are shown as attached orders; those without one are handled
            // below as conditional orders.
            PendingOrder[] attachedOrders = pendingOrders.Where(p => p.ParentOrderId.HasValue && p.MarketId == MarketId).ToArray();

            Synchronize(GetNewAttachedOrders(attachedOrders, initializeImmediately),
                        p => attachedOrders.Any(o => o.OrderId == p.OrderId),
                        p => { UpdateAttachedOrder(p, attachedOrders); });

            PendingOrder[] conditionalOrders = pendingOrders.Where(p => !p.ParentOrderId.HasValue).ToArray();
            Synchronize(
                GetNewConditionalOrderBalloons(conditionalOrders),
                p => conditionalOrders.Any(o => o.OrderId == p.OrderId),
                p => { p.Order = conditionalOrders.FirstOrDefault(o => o.OrderId == p.OrderId); },
                p =>
                {
                    // Runs after the new balloons are added, so an OCO partner created in this
                    // same call can already be found; non-OCO orders, or balloons with no order,
                    // get null.
                    p.OcoOrderBalloon = p.Order != null && p.Order.IsOcoOrder
                                            ? Objects.Find<ConditionalOrderBalloon>(o => o.OrderId == p.Order.OcoOrderId)
                                            : null;
                });
        }

        private void UpdateAlerts(bool initializeImmediately = true)
        {
            // Only alerts for this chart's market are kept, so alert balloons from other markets
            // are never created here.
            Alert[] alerts = _alertService.ListAll().Where(p => p.MarketId == MarketId).ToArray();
            Synchronize(GetNewAlerts(alerts, initializeImmediately),
                        p => alerts.Any(o => o.Id == p.AlertId),
                        p => { UpdateAlertBalloon(p, alerts); });
        }

        #endregion

        private void SubscribeEvents()
        {
            _model.IndicatorOrderManager.CollectionChanged += OnIndicatorOrdersChanged;
            // ThreadOption.UIThread makes Prism deliver these three events on the UI thread, where
            // the object collection is changed.
            _eventAggregator.GetEvent<AlertListChangedEvent>().Subscribe(OnAlertListChanged, ThreadOption.UIThread);
            _eventAggregator.GetEvent<PendingOrdersSnapshotChangedEvent>().Subscribe(OnPendingOrdersSnapshotChanged, ThreadOption.UIThread);
            _eventAggregator.GetEvent<OpenPositionsSnapshotChangedEvent>().Subscribe(OnOpenPositionsSnapshotChanged, ThreadOption.UIThread);
        }

        private void UnsubscribeEvents()
        {
            _model.IndicatorOrderManager.CollectionChanged -= OnIndicatorOrdersChanged;
            _eventAggregator.GetEvent<AlertListChangedEvent>().Unsubscribe(OnAlertListChanged);
            _eventAggregator.GetEvent<PendingOrdersSnapshotChangedEvent>().Unsubscribe(OnPendingOrdersSnapshotChanged);
            _eventAggregator.GetEvent<OpenPositionsSnapshotChangedEvent>().Unsubscribe(OnOpenPositionsSnapshotChanged);
        }

        #region Collection Helper Methods

        /// <summary>
        /// Steps run in a fixed order: remove objects of type T failing the predicate, update the
        /// survivors, add the new objects, then run the post-update pass. Because new objects are
        /// added after the update step, updateAction never runs on them. Example: balloons exist
        /// for orders A and B, the data now holds B and C; A is removed, B is updated, and the
        /// prebuilt balloon for C is added.
        /// </summary>
        private void Synchronize<T>(IEnumerable<T> newObjects, Func<T, bool> existencePredicate, Action<T> updateAction = null, Action<T> postUpdateAction = null)
            where T : IChartObject
        {
            Objects.Remove<T>(p => !existencePredicate(p));

            if (updateAction != null)
            {
                foreach (T obj in Objects.FindAll(existencePredicate))
                {
                    updateAction(obj);
                }
            }

            // newObjects were built before removal, so an object whose id also failed the
            // predicate would be re-added here.
            Objects.AddRange(newObjects.Cast<IChartObject>());

            if (postUpdateAction != null)
            {
                Objects.ForEach(postUpdateAction);
            }
        }

        #endregion

        private IEnumerable<IndicatorOrderBalloon> GetNewIndicatorOrders(IEnumerable<IndicatorOrder> orders)
        {
            // Collects the order ids that already have a balloon; Distinct collapses duplicates
            // before the Contains checks.
            Guid[] ordersId = Objects.ListAll<IndicatorOrderBalloon>().Select(e => e.OrderId).Distinct().ToArray();
            return orders.Where(p => !ordersId.Contains(p.Id)).Select(CreateBalloon).ToArray();
        }

        private IndicatorOrderBalloon CreateBalloon(IndicatorOrder order)
        {
            // The indicator may be absent, in which case the balloon is placed on the main bars
            // frame instead of the indicator's frame.
            var indicator = Objects.Find<IndicatorObject>(p => p.AlgorithmId == order.IndicatorId);
            var balloon = new IndicatorOrderBalloon(order, indicator) {FrameId = indicator?.FrameId ?? MainFrameId};
            return balloon;
        }

        private IEnumerable<PositionBalloon> GetNewPositions(IEnumerable<OpenPosition> positions, bool initializeImmediately)
        {
            // Creates a balloon only for positions whose OrderId has no PositionBalloon yet; the
            // array is materialised before the caller's Synchronize removes anything.
            PositionBalloon[] balloons =
                positions
                    .Where(p => !Objects.Any<PositionBalloon>(o => o.OrderId == p.OrderId))
                    .Select(
                        item => new PositionBalloon
                                {
                                    OrderId = item.OrderId,
                                    FrameId = MainFrameId,
                                    Position = item,
                                    DrawRequestor = _model.DrawRequestor,
                                    ShowAmalgamatePositions = () => _model.ShowAmalgamatePositions
                                })
                    .ToArray();

            InitializeBalloons(balloons, initializeImmediately);
            return balloons;
        }

        private IEnumerable<AmalgamatePositionBalloon> GetNewAmalgamatePositions(IEnumerable<OpenPosition> positions, bool initializeImmediately)
        {
            // The grouping is chosen from the first position only: if it has a knockout level,
            // positions are grouped by knockout level and every balloon is built as buy; otherwise
            // they are grouped by IsBuy with the key as direction. Example: levels 100, 100, 105
            // give two buy balloons. With no positions, FirstOrDefault yields null, the IsBuy
            // branch runs on an empty set and returns an empty array.
            AmalgamatePositionBalloon[] balloons = positions.FirstOrDefault()?.KnockoutLevel != null
                ? positions.GroupBy(p => p.KnockoutLevel).Select(g => AmalgamatePositionBalloon(g, true)).Where(ap => ap != null).ToArray()
                : positions.GroupBy(p => p.IsBuy).Select(g => AmalgamatePositionBalloon(g, g.Key)).Where(ap => ap != null).ToArray();
            InitializeBalloons(balloons, initializeImmediately);
            return balloons;
        }

        private IEnumerable<KnockoutLevelBalloon> GetKnockoutLevelBalloons(IEnumerable<OpenPosition> positions, bool initializeImmediately)
        {
            // Positions without a knockout level are skipped; one balloon is built per distinct
            // level.
            KnockoutLevelBalloon[] balloons = positions.Where(p => p.KnockoutLevel.HasValue).GroupBy(p => p.KnockoutLevel.Value).Select(KnockoutLevelBalloon).Where(b => b != null).ToArray();
            InitializeBalloons(balloons, initializeImmediately);
            return balloons;
        }

        /// <summary>
        /// Each position in the group is cast to IPositionDetails and copied into an array, so the
        /// balloon holds a snapshot of the group's members.
        /// </summary>
        private AmalgamatePositionBalloon AmalgamatePositionBalloon(IEnumerable<OpenPosition> positions, bool isBuy)
        {
            var ap = new AmalgamatePositionBalloon(_tradingCalculationsService, isBuy, _model.Market)
                     {
                         FrameId = MainFrameId,
                         PositionDetails = positions.Select(x => (IPositionDetails) x).ToArray(),
                         ShowAmalgamatePositions = () => _model.ShowAmalgamatePositions,
                         DrawRequestor = _model.DrawRequestor
                     };
            return ap;
        }

        private KnockoutLevelBalloon KnockoutLevelBalloon(IEnumerable<OpenPosition> positions)
        {
            var ps = new KnockoutLevelBalloon
                     {
                         FrameId = MainFrameId,
                         Positions = positions.Select(x => (IPositionDetails) x).ToArray()
                     };
            return ps;
        }

        /// <summary>
        /// Leaves the balloon unchanged when no alert with its id is in the list.
        /// </summary>
        private static void UpdateAlertBalloon(PriceAlertObject alertBalloon, IEnumerable<Alert> alerts)
        {
            Alert alert = alerts.FirstOrDefault(p => p.Id == alertBalloon.AlertId);
            if (alert == null)
            {
                return;
            }

            // Any direction other than Buy is shown as not buy.
            alertBalloon.IsBuy = alert.Direction == OrderDirection.Buy;
            alertBalloon.Price = alert.Price;
        }

        private IEnumerable<PriceAlertObject> GetNewAlerts(IEnumerable<Alert> alerts, bool initializeImmediately)
        {
            PriceAlertObject[] balloons =
                alerts.Where(p => !Objects.Any<PriceAlertObject>(a => a.AlertId == p.Id))
                      .Select(
                          item => new PriceAlertObject
                                  {
                                      AlertId = item.Id,
                                      FrameId = MainFrameId,
                                      IsBuy = item.Direction == OrderDirection.Buy,
                                      Price = item.Price
                                  })
                      .ToArray();

            InitializeBalloons(balloons, initializeImmediately);
            return balloons;
        }

        /// <summary>
        /// Unlike the other factories, conditional order balloons are not passed to
        /// InitializeBalloons.
        /// </summary>
        private IEnumerable<ConditionalOrderBalloon> GetNewConditionalOrderBalloons(IEnumerable<PendingOrder> orders)
        {
            return orders.Where(p => !Objects.Any<ConditionalOrderBalloon>(o => o.OrderId == p.OrderId))
                         .Select((PendingOrder item) => new ConditionalOrderBalloon() { OrderId = item.OrderId, FrameId = MainFrameId, Order = item })
                         .ToArray();
        }

        private void UpdateAttachedOrder(AttachedOrderBalloon balloon, IEnumerable<PendingOrder> orders)
        {
            // Leaves the balloon unchanged when its order is no longer in the list.
            IOrderDetails details = orders.FirstOrDefault(p => p.OrderId == balloon.OrderId);
            if (details == null)
            {
                return;
            }

            balloon.Order = details;
            // The parent is looked up again on every update rather than kept from creation time.
            balloon.ParentOrder = GetParentDetails(details);
        }

        private IEnumerable<AttachedOrderBalloon> GetNewAttachedOrders(IEnumerable<PendingOrder> orders, bool initializeImmediately)
        {
            AttachedOrderBalloon[] balloons =
                orders.Where(p => !Objects.Any<AttachedOrderBalloon>(o => o.OrderId == p.OrderId))
                      .Select(
                          item => new AttachedOrderBalloon()
                                  {
                                      OrderId = item.OrderId,
                                      FrameId = MainFrameId,
                                      Order = item,
                                      ParentOrder = GetParentDetails(item)
                                  })
                      .ToArray();

            InitializeBalloons(balloons, initializeImmediately);
            return balloons;
        }

        /// <summary>
        /// Returns null for orders without a parent id; otherwise looks the parent up as a pending
        /// order first and, when that yields null, as an open position, so the result can still be
        /// null when neither lookup finds it.
        /// </summary>
        private IBasicOrderDetails GetParentDetails(IOrderDetails order)
        {
            if (!order.ParentOrderId.HasValue)
            {
                return null;
            }

            IBasicOrderDetails details = _portfolioService.GetPendingOrder(order.ParentOrderId.Value) ??
                                         (IBasicOrderDetails) _portfolioService.GetOpenPosition(order.ParentOrderId.Value);
            return details;
        }
    }
}
