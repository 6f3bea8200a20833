/*
 * Checks how PortfolioService loads the server's active orders into the open-position and
 * pending-order collections, and how OrderHandler removes a DMA order once its cancel is
 * confirmed. Server builds a remoting proxy for any interface and answers each call by method name
 * through a delegate. Each test wires the collections to one EventAggregator, hands stubs to
 * PortfolioService, waits on RequestPortfolioData(true) and then reads the results back through
 * the service.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading.Tasks;
using Prism.Events;
using SolnoTix.Enums;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.OrderHandlers;
using SolnoTix.Services.Portfolio.PendingOrders;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.Settings;
using Xunit;

namespace SolnoTix.Tests.Terminal
{
    /// <summary>
    /// The positions and orders lists read PortfolioService, which loads the server's active orders
    /// into the open-position and pending-order collections the module registers.
    /// </summary>
    public class PositionsTests
    {
        /// <summary>
        /// Answers each call with the value the test gives, or an empty one (a completed task for a task).
        /// </summary>
        private sealed class Server : RealProxy
        {
            /// <summary>
            /// Maps a called method's name to its reply; a null reply is turned into an empty value
            /// in Invoke.
            /// </summary>
            private readonly Func<string, object> _answer;

            public Server(Type type, Func<string, object> answer)
                : base(type)
            {
                _answer = answer;
            }

            /// <summary>
            /// Without an answer every call gets null, so a stub stands in for an interface with no
            /// behaviour at all.
            /// </summary>
            public static T Of<T>(Func<string, object> answer = null) => (T)new Server(typeof(T), answer ?? (name => null)).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // Interface calls through the proxy are methods, so the cast to MethodInfo gives
                // the declared return type.
                var returnType = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
                var value = _answer(call.MethodName);
                // The reply for a method returning Task<X> is wrapped in a completed Task<X>
                // through reflection, because X is known only at run time; a null reply becomes a
                // task whose result is null.
                if (returnType.IsGenericType && returnType.GetGenericTypeDefinition() == typeof(Task<>))
                {
                    value = typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(returnType.GetGenericArguments()[0])
                        .Invoke(null, new[] { value });
                }
                else if (value == null && returnType.IsValueType && returnType != typeof(void))
                {
                    // A value-type return cannot carry null, so the reply becomes its default (0,
                    // false); void is excluded because it has no instance.
                    value = Activator.CreateInstance(returnType);
                }

                return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void APositionWithoutAssociatedOrdersLoadsWithItsAttachedStop()
        {
            var events = new EventAggregator();
            // The factory stub answers every call with a fresh IPnlProcessor stub.
            var positions = new OpenPositionCollection(events,
                Server.Of<IPnlProcessorFactory>(name => Server.Of<IPnlProcessor>()));
            // The stub settings go out through the shared aggregator before the load; each of
            // their members answers null or its default.
            events.GetEvent<ServerSettingsChangedEvent>().Publish(Server.Of<IServerSettings>());

            // One trade with an attached stop; the server sends no associated orders.
            var trade = new ApiTradeOrderDTO
            {
                OrderId = 1, MarketId = 10, Direction = OrderDirection.Buy, Quantity = 2, Price = 1.5m,
                IfDone = new[] { new ApiIfDoneDTO { Stop = new ApiStopLimitOrderDTO { OrderId = 2, ParentOrderId = 1, MarketId = 10, TriggerPrice = 1.2m } } },
            };
            // Only ListActiveOrders returns data; every other call on the trading API gets null or
            // a default.
            var api = Server.Of<ITradingApiService>(name => name == nameof(ITradingApiService.ListActiveOrders)
                ? new ListActiveOrdersResponseDTO { ActiveOrders = new[] { new ApiActiveOrderDTO { TradeOrder = trade } } }
                : null);
            // The market dictionary is keyed by MarketId 10, which matches the trade's MarketId.
            var markets = Server.Of<IMarketsService>(name => name == nameof(IMarketsService.GetMarketsAsync)
                ? new Dictionary<int, ApiMarketInformationDTO> { { 10, new ApiMarketInformationDTO { MarketId = 10 } } }
                : null);
            // The same positions collection the test built is passed in, so GetOpenPositions reads
            // what the load put into it.
            var service = new PortfolioService(markets, events, null, Server.Of<ISession>(), null, api,
                new PendingOrderCollection(events), new DmaPendingOrderCollection(events), positions, Server.Of<IPriceSubscriptionService>());

            // Wait blocks until loading completes, and a failure during the load is rethrown here
            // as an AggregateException.
            service.RequestPortfolioData(true).Wait();

            // The attached stop (OrderId 2) is checked in two places: on the position's StopOrders
            // and in the pending orders.
            var position = Assert.Single(service.GetOpenPositions());
            Assert.Equal(2, Assert.Single(position.StopOrders).OrderId);
            Assert.Empty(position.LimitOrders);
            Assert.Equal(2, Assert.Single(service.GetPendingOrders()).OrderId);
        }

        [Fact]
        public void ADmaOrderPendingCancelStaysInTheOrdersUntilTheCancelIsConfirmed()
        {
            var events = new EventAggregator();
            var positions = new OpenPositionCollection(events,
                Server.Of<IPnlProcessorFactory>(name => Server.Of<IPnlProcessor>()));
            var orders = new PendingOrderCollection(events);
            var dmaOrders = new DmaPendingOrderCollection(events);
            var market = new ApiMarketInformationDTO { MarketId = 10 };
            var markets = Server.Of<IMarketsService>(name =>
                name == nameof(IMarketsService.GetMarketsAsync) ? new Dictionary<int, ApiMarketInformationDTO> { { 10, market } }
                : name == nameof(IMarketsService.GetMarket) ? market
                : (object)null);
            var api = Server.Of<ITradingApiService>(name =>
                name == nameof(ITradingApiService.ListActiveOrders) ? new ListActiveOrdersResponseDTO { ActiveOrders = new ApiActiveOrderDTO[0] }
                : name == nameof(ITradingApiService.ListActiveDmaOrders) ? new ListActiveDmaOrdersResponseDTO
                {
                    ExecutionReports = new[] { new DmaOrderDTO { OrderId = "D1", ClientOrderId = "AP.1", MarketId = 10, OrderStatus = DmaOrderStatus.New, OrderType = OrderType.Limit, OrderQty = 5, Price = 1.2m } },
                }
                : (object)null);
            // The proxy sees a property read as its accessor method, hence the "get_" prefix;
            // IsDmaClient answers true and every other member of the session answers null.
            var session = Server.Of<ISession>(name => name == "get_" + nameof(ISession.IsDmaClient) ? (object)true : null);
            // The handlers as the module injects them into PortfolioService, over the same collections.
            var handler = new OrderHandler(new ErrorOrderHandler(markets, events, orders, dmaOrders),
                new CancelOrderHandler(markets, events, orders, dmaOrders, positions));
            // The handler and the service share one set of collections, so changes made by
            // handler.Process show in GetDmaPendingOrders.
            var service = new PortfolioService(markets, events, handler, session, null, api,
                orders, dmaOrders, positions, Server.Of<IPriceSubscriptionService>());
            service.RequestPortfolioData(true).Wait();
            Assert.Equal("D1", Assert.Single(service.GetDmaPendingOrders()).OrderId);

            // The user cancels: the server reports the cancel as pending; the order is still live.
            handler.Process(new DmaOrderDTO { OrderId = "D1", ClientOrderId = "AP.1", MarketId = 10, OrderStatus = DmaOrderStatus.PendingCancel });
            // With PendingCancel the order D1 is still the only DMA pending order.
            Assert.Equal("D1", Assert.Single(service.GetDmaPendingOrders()).OrderId);

            // Once the server confirms the cancel, the order goes.
            Assert.True(handler.Process(new DmaOrderDTO { OrderId = "D1", ClientOrderId = "AP.1", MarketId = 10, OrderStatus = DmaOrderStatus.Canceled }));
            // The Canceled report removes D1, leaving the DMA list empty.
            Assert.Empty(service.GetDmaPendingOrders());
        }
    }
}
