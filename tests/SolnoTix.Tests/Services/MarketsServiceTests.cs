/*
 * Tests MarketsService together with a CachedMarketStore built over the same fake trading API, so
 * every ListMarketInformation request that either of them sends goes through one answer function.
 * The fake is a RealProxy: it turns any interface call into a lookup by method name and returns
 * whatever the test supplies, or null for names the test leaves unanswered. One test checks that a
 * cancelled lookup leaves nothing cached and is sent again on the next lookup. The other checks
 * that a search result updates the market object already in the cache instead of replacing it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading.Tasks;
using GALVENO.Services.Logging;
using Prism.Events;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Queues;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.Interfaces;
using Xunit;

namespace SolnoTix.Tests.Services
{
    /// <summary>
    /// 014's MarketsService over the CachedMarketStore, as the module registers them, with the
    /// trading API answered in memory.
    /// </summary>
    public class MarketsServiceTests
    {
        /// <summary>
        /// Answers each call with the value the test gives for the method name (a task as it is),
        /// or null.
        /// </summary>
        private sealed class Server : RealProxy
        {
            /// <summary>
            /// Receives only the called member's name, never its arguments, so every overload and
            /// every id gets the same answer; property getters arrive under their get_ names.
            /// </summary>
            private readonly Func<string, object> _answer;

            private Server(Type type, Func<string, object> answer)
                : base(type)
            {
                _answer = answer;
            }

            /// <summary>
            /// Returns the transparent proxy cast to T, so T must be an interface or a
            /// MarshalByRefObject type for RealProxy to stand in for it.
            /// </summary>
            public static T Of<T>(Func<string, object> answer) => (T)new Server(typeof(T), answer).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // The answer becomes the call's return value, with no out arguments. A Task passes
                // through unawaited, so the caller sees it completed or cancelled exactly as the
                // test built it.
                return new ReturnMessage(_answer(call.MethodName), null, 0, call.LogicalCallContext, call);
            }
        }

        /// <summary>
        /// The service and its store share the one api proxy, so a request from either one is
        /// counted. Every member of the session proxy returns null.
        /// </summary>
        private static MarketsService Service(ITradingApiService api) =>
            new MarketsService(new EventAggregator(), new LoggerBase("test"), api,
                new CachedMarketStore(api, new EventAggregator(), new LoggerBase("test")), Server.Of<ISession>(name => null));

        [Fact]
        public void AMarketWhoseRequestWasCancelledIsAskedForAgainOnTheNextLookup()
        {
            var requests = new List<int>();
            var api = Server.Of<ITradingApiService>(name =>
            {
                if (name != nameof(ITradingApiService.ListMarketInformation))
                {
                    return null;
                }

                // The first request times out (is cancelled); the next one answers.
                requests.Add(requests.Count);
                var answer = new TaskCompletionSource<ListMarketInformationResponseDTO>();
                // Count is read after the Add, so a value of 1 means this is the first request.
                if (requests.Count == 1)
                {
                    answer.SetCanceled();
                }
                else
                {
                    answer.SetResult(new ListMarketInformationResponseDTO { MarketInformation = new[] { new ApiMarketInformationDTO { MarketId = 10, Name = "EUR/USD" } } });
                }

                return answer.Task;
            });
            var service = Service(api);

            // Result would throw if the task faulted or was cancelled, so the cancelled request
            // must surface as a null market. The next lookup then has to send a new request, which
            // the count of 2 confirms.
            Assert.Null(service.GetMarketAsync(10).Result);
            Assert.Equal("EUR/USD", service.GetMarketAsync(10).Result.Name);
            Assert.Equal(2, requests.Count);
        }

        [Fact]
        public void ACachedMarketTakesTheNewConversionFactorAndTypeOfAnUpdate()
        {
            var cached = new ApiMarketInformationDTO
            {
                MarketId = 10, PointFactorDivisor = 10000, BetPer = 1, PriceDecimalPlaces = 4, TrailingStopConversionFactor = 1,
            };
            var updated = new ApiMarketInformationDTO
            {
                MarketId = 10, PointFactorDivisor = 10000, BetPer = 1, PriceDecimalPlaces = 4, TrailingStopConversionFactor = 0.1m,
                MarketCurrencyId = 8, IsKnockout = true,
            };
            // The (object) cast gives the nested conditionals a common type, because the two
            // Task.FromResult branches have different result types.
            var api = Server.Of<ITradingApiService>(name =>
                name == nameof(ITradingApiService.ListMarketInformation)
                    ? Task.FromResult(new ListMarketInformationResponseDTO { MarketInformation = new[] { cached } })
                    : name == nameof(ITradingApiService.FullSearchMarketsWithTags)
                        ? Task.FromResult(new MarketInformationSearchWithoutTagsResponseDTO { Markets = new[] { updated } })
                        : (object)null);
            var service = Service(api);

            // Before the search the cached factor of 1 applies, and 150 points are expected to
            // give 51.
            Assert.Equal(51m, service.GetMarketAsync(10).Result.ToPrice(150m));

            // A search returns the market again with new settings; the cached instance takes them.
            service.SearchMarkets(new FullSearchWithTagsParams { TagId = 5 }).Wait();

            var market = service.GetMarket(10);
            // Same compares references: the search's values must be copied into the instance the
            // first lookup cached, not replace it.
            Assert.Same(cached, market);
            // 150 points at a conversion factor of 0.1 are 15 points: 0 handles and 15.
            Assert.Equal(15m, market.ToPrice(150m));
            Assert.True(market.IsKnockout);
            Assert.Equal(8, market.MarketCurrencyId);
        }
    }
}
