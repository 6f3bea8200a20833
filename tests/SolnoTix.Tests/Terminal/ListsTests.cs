using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Threading.Tasks;
using GALVENO.Services.Logging;
using Prism.Events;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Events;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.SessionManagement;
using Xunit;

namespace SolnoTix.Tests.Terminal
{
    /// <summary>
    /// The terminal's lists. Adding a market to watchlists (the "add to watchlists" dialog calls
    /// UpdateMarketWatchlists) runs through WatchlistService as BrandedModule registers it, with
    /// the trading API answered in memory. Closing a position (OrderCommands, PositionManipulator)
    /// and cancelling an order (TradingService) are not in the library yet, so they are not tested
    /// here.
    /// </summary>
    public class ListsTests
    {
        /// <summary>
        /// Stands in for the trading server: records every call by method name and answers each
        /// task with the value the test gives, or a new empty result.
        /// </summary>
        private sealed class TradingServer : RealProxy
        {
            private readonly Func<string, object[], object> _answer;

            public TradingServer(Type type, Func<string, object[], object> answer)
                : base(type)
            {
                _answer = answer;
            }

            public List<Tuple<string, object[]>> Calls { get; } = new List<Tuple<string, object[]>>();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                lock (Calls)
                {
                    Calls.Add(Tuple.Create(call.MethodName, call.InArgs));
                }

                var returnType = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
                var value = _answer(call.MethodName, call.InArgs);
                if (returnType.IsGenericType && returnType.GetGenericTypeDefinition() == typeof(Task<>))
                {
                    var resultType = returnType.GetGenericArguments()[0];
                    value = typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(resultType)
                        .Invoke(null, new[] { value ?? Activator.CreateInstance(resultType) });
                }

                return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }

        private static ApiClientAccountWatchlistItemDTO Item(int watchlistId, int marketId, int displayOrder) =>
            new ApiClientAccountWatchlistItemDTO { WatchlistId = watchlistId, MarketId = marketId, DisplayOrder = displayOrder };

        /// <summary>
        /// A started service after login, holding watchlist 1 (markets 10, 11 and 12 at display
        /// orders 0, 1 and 4) and the empty watchlist 2.
        /// </summary>
        private static WatchlistService LoggedIn(TradingServer v2, IEventAggregator aggregator)
        {
            var api = new TradingServer(typeof(ITradingApiService),
                (name, args) => name == "get_TradingApiV2" ? v2.GetTransparentProxy() : null);
            var service = new WatchlistService(aggregator, null, (ITradingApiService)api.GetTransparentProxy(), new LoggerBase("test"));
            service.Start();
            aggregator.GetEvent<SessionStatusChangedEvent>()
                .Publish(new SessionStatusChangedEventArgs(SessionStatus.LoginInProgress, SessionStatus.LoggedIn));
            return service;
        }

        private static TradingServer Server() => new TradingServer(typeof(ITradingApiServiceV2), (name, args) =>
            name == nameof(ITradingApiServiceV2.GetWatchlists)
                ? new ListWatchlistResponseDTO
                {
                    ClientAccountWatchlists = new[]
                    {
                        new ApiClientAccountWatchlistDTO
                        {
                            WatchlistId = 1, WatchlistDescription = "FX", DisplayOrder = 0,
                            Items = new[] { Item(1, 10, 0), Item(1, 11, 1), Item(1, 12, 4) },
                        },
                        new ApiClientAccountWatchlistDTO
                        {
                            WatchlistId = 2, WatchlistDescription = "Indices", DisplayOrder = 1,
                            Items = new ApiClientAccountWatchlistItemDTO[0],
                        },
                    },
                }
                : null);

        private static ApiClientAccountWatchlistDTO[] Saved(TradingServer server)
        {
            lock (server.Calls)
            {
                return server.Calls.Where(c => c.Item1 == nameof(ITradingApiServiceV2.SaveWatchlist))
                    .Select(c => ((ApiSaveWatchlistRequestDTO)c.Item2[0]).Watchlist).ToArray();
            }
        }

        [Fact]
        public void AddingAMarketToWatchlistsPutsItLastInEachAndSavesThemToTheServer()
        {
            var server = Server();
            var aggregator = new EventAggregator();
            var service = LoggedIn(server, aggregator);
            var changed = new ManualResetEventSlim();
            aggregator.GetEvent<WatchlistCollectionChangedEvent>().Subscribe(e => changed.Set(), ThreadOption.PublisherThread);

            service.UpdateMarketWatchlists(new[] { Tuple.Create(1, true), Tuple.Create(2, true) }, 401).Wait();

            // After display orders 0, 1 and 4 the new item takes 5; in an empty list it takes 0.
            var saved = Saved(server);
            Assert.Equal(new[] { 1, 2 }, saved.Select(w => w.WatchlistId));
            Assert.Equal(new[] { 10, 11, 12, 401 }, saved[0].Items.Select(i => i.MarketId));
            Assert.Equal(new[] { 1, 5 }, new[] { saved[0].Items[3].WatchlistId, saved[0].Items[3].DisplayOrder });
            Assert.Equal(new[] { 2, 0 }, new[] { saved[1].Items[0].WatchlistId, saved[1].Items[0].DisplayOrder });
            Assert.Contains(service.GetWatchlists()[0].Items, i => i.MarketId == 401);
            Assert.True(changed.Wait(5000));
        }

        [Fact]
        public void OnlyWatchlistsWhoseMarketsChangeAreSavedAndUncheckingRemovesTheMarket()
        {
            var server = Server();
            var service = LoggedIn(server, new EventAggregator());

            // Market 11 is already in watchlist 1 and not in watchlist 2: nothing changes.
            service.UpdateMarketWatchlists(new[] { Tuple.Create(1, true), Tuple.Create(2, false) }, 11).Wait();
            Assert.Empty(Saved(server));

            service.UpdateMarketWatchlists(new[] { Tuple.Create(1, false) }, 11).Wait();
            Assert.Equal(new[] { 10, 12 }, Saved(server).Single().Items.Select(i => i.MarketId));

            // An id the account does not hold is refused before anything is saved.
            var refused = Record.Exception(() => { service.UpdateMarketWatchlists(new[] { Tuple.Create(1, true), Tuple.Create(9, true) }, 500); });
            Assert.IsType<InvalidOperationException>(refused);
            Assert.Single(Saved(server));
        }
    }
}
