/*
 * Base class for order handlers. It holds the market, queue and aggregator services and, after
 * Initialize, the pending order and open position collections. Derived handlers override Process
 * and use the protected Raise helpers, which publish Prism events through the aggregator.
 * Initialize has to run before the snapshot helpers, because those read Orders and Positions.
 */
namespace SolnoTix.Services.Portfolio.OrderHandlers
{
    using System;

    using SolnoTix.Enums;

    using SolnoTix.Services.Enums;
    using SolnoTix.Services.Events;
    using SolnoTix.Services.Markets;
    using SolnoTix.Services.Notifications.Messages;
    using SolnoTix.Services.Portfolio.Positions;
    using SolnoTix.Services.Queues.Mappers.DataObjects;
    using SolnoTix.TerminalModule.Business.Events;
    using SolnoTix.TerminalModule.Business.Events.Arguments;

    using Microsoft.Practices.Prism.Events;
    
    public class OrderHandlerBase : IOrderHandler
    {
        protected IMarketsService MarketsService { get; private set; }

        protected IQueueFacade QueueFacade { get; private set; }
        
        protected IEventAggregator EventAggregator { get; private set; }
        
        protected PendingOrderCollection Orders { get; private set; }

        protected OpenPositionCollection Positions { get; private set; }
        
        /// <summary>
        /// Each service is required, and a null one throws ArgumentNullException with the
        /// parameter's name.
        /// </summary>
        public OrderHandlerBase(IMarketsService marketsService, IQueueFacade queueFacade, IEventAggregator eventAggregator)
        {
            if (marketsService == null)
            {
                throw new ArgumentNullException("marketsService");
            }

            if (queueFacade == null)
            {
                throw new ArgumentNullException("queueFacade");
            }

            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }

            this.MarketsService = marketsService;
            this.QueueFacade = queueFacade;
            this.EventAggregator = eventAggregator;
        }

        /// <summary>
        /// Orders and Positions stay null until this runs. RaisePositionChangedEvent and
        /// RaisePendingOrdersChangedEvent dereference them.
        /// </summary>
        public virtual void Initialize(PendingOrderCollection orders, OpenPositionCollection positions)
        {
            if (orders == null)
            {
                throw new ArgumentNullException("orders");
            }

            if (positions == null)
            {
                throw new ArgumentNullException("positions");
            }

            this.Orders = orders;
            this.Positions = positions;
        }
        
        /// <summary>
        /// The base version handles nothing and always returns false.
        /// </summary>
        public virtual bool Process(OrderDTO order)
        {
            return false;
        }

        protected void RaisePositionChangedEvent()
        {
            // Publishes the full snapshot from ListAll, not just the position that changed.
            this.EventAggregator.GetEvent<OpenPositionsShapshotChangedEvent>().Publish(this.Positions.ListAll());
        }

        /// <summary>
        /// Like the position event, this publishes every pending order from ListAll.
        /// </summary>
        protected void RaisePendingOrdersChangedEvent()
        {
            this.EventAggregator.GetEvent<PendingOrdersShapshotChangedEvent>().Publish(this.Orders.ListAll());
        }

        protected void RaiseTradingActivityChanged(Message message)
        {
            this.EventAggregator.GetEvent<TradingActivityChangedEvent>().Publish(message);
        }
        
        protected void RaiseOrderChanged(OrderActionType actionType, bool isAttachedOrder, OrderDTO order)
        {
            // The constructor takes isBuy last and the type before the action type. Any direction
            // other than Buy gives isBuy false.
            this.EventAggregator.GetEvent<StopLimitOrderChangedEvent>().Publish(new StopLimitOrderChangeEventArgs(isAttachedOrder, order.Type, actionType, order.Direction == OrderDirection.Buy));
        }
    }
}
