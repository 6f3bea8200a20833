using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using System.Threading.Tasks;
using GALVENO.Services.Interfaces;
using GALVENO.Services.Logging;
using GALVENO.Services.Storage;
using GALVENO.UI.Events;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Panels;
using GALVENO.UI.Workspaces;
using IxneDor.Business.Storage;
using LightInject;
using Prism.Events;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Contracts;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.SessionManagement;
using SolnoTix.TerminalModule.Business.Workspaces;
using SolnoTix.TerminalModule.ViewModels;
using SolnoTix.TerminalModule.ViewModels.Lists.Markets.Watchlists;
using SolnoTix.TerminalModule.Views.Docking;
using Xunit;

namespace SolnoTix.Tests.Terminal
{
    /// <summary>
    /// The terminal's lists. Adding a market to watchlists (the "add to watchlists" dialog calls
    /// UpdateMarketWatchlists) runs through WatchlistService as BrandedModule registers it, with
    /// the trading API answered in memory. Closing a position and cancelling an order run through
    /// dialog view models (ClosePositionViewModelBase, CancelOrderViewModel) that derive from the
    /// WPF view-model base and do not load under Mono, so they are tested at the deepest class
    /// that does: TradingApiClient, which the module registers as ITradingApiService, with its
    /// channel to the server answered in memory. A watchlist panel's list is kept through the
    /// workspace service in the start chain's launcher, where the WPF bases load.
    /// </summary>
    public class ListsTests
    {
        /// <summary>
        /// Stands in for the trading server: records every call by method name and answers each
        /// task with the value the test gives, or a new empty result (a value type's default).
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
                else if (value == null && returnType.IsValueType && returnType != typeof(void))
                {
                    value = Activator.CreateInstance(returnType);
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

        [Fact]
        public void AnAccountWithoutWatchlistsShowsOnlyANewDefaultOneUnderTheIdTheServerGaveIt()
        {
            var accountHasWatchlists = true;
            var v2 = new TradingServer(typeof(ITradingApiServiceV2), (name, args) =>
                name == nameof(ITradingApiServiceV2.GetWatchlists)
                    ? new ListWatchlistResponseDTO
                    {
                        ClientAccountWatchlists = accountHasWatchlists
                            ? new[] { new ApiClientAccountWatchlistDTO { WatchlistId = 1, WatchlistDescription = "FX", Items = new[] { Item(1, 10, 0) } } }
                            : new ApiClientAccountWatchlistDTO[0],
                    }
                    : name == nameof(ITradingApiServiceV2.SaveWatchlist) ? new ApiSaveWatchlistResponseDTO { WatchlistId = 77 } : (object)null);
            var api = new TradingServer(typeof(ITradingApiService),
                (name, args) => name == "get_TradingApiV2" ? v2.GetTransparentProxy() : null);
            var texts = new TradingServer(typeof(IxneDor.Interfaces.Localization.ILocalizationProvider),
                (name, args) => name == "GetString" ? "New watchlist" : null);
            var localization = new TradingServer(typeof(IxneDor.Interfaces.Localization.ILocalizationRegistry),
                (name, args) => name == "get_CurrentProvider" ? texts.GetTransparentProxy() : null);
            var aggregator = new EventAggregator();
            var service = new WatchlistService(aggregator, (IxneDor.Interfaces.Localization.ILocalizationRegistry)localization.GetTransparentProxy(),
                (ITradingApiService)api.GetTransparentProxy(), new LoggerBase("test"));
            service.Start();
            aggregator.GetEvent<SessionStatusChangedEvent>()
                .Publish(new SessionStatusChangedEventArgs(SessionStatus.LoginInProgress, SessionStatus.LoggedIn));
            Assert.Equal(new[] { 1 }, service.GetWatchlists().Select(w => w.Id));

            // The user switches to a client account that holds no watchlist: one is created and
            // saved, and it is kept under the id the server gives it, without the previous
            // account's watchlist.
            accountHasWatchlists = false;
            aggregator.GetEvent<ClientAccountChangedEvent>().Publish(EventArgs.Empty);

            var created = Assert.Single(service.GetWatchlists());
            Assert.Equal(77, created.Id);
            Assert.Equal("New watchlist", created.Name);
            Assert.Equal("New watchlist", Assert.Single(Saved(v2)).WatchlistDescription);
        }

        /// <summary>
        /// The client as the module registers it as ITradingApiService, with its WCF channel to the
        /// current server replaced by the in-memory server (Mono's web channel cannot write a JSON
        /// request body). The session puts market 401 in trading account 7001.
        /// </summary>
        private sealed class InMemoryTradingApiClient : TradingApiClient
        {
            [ThreadStatic]
            private static TradingServer _channel;

            public InMemoryTradingApiClient(TradingServer channel)
                : base(Registry(channel), new EventAggregator(), Session(), new LoggerBase("test"), Markets, null, null)
            {
            }

            /// <summary>
            /// The base constructor creates the channel before this class's fields are set, so the
            /// server is handed over beside it.
            /// </summary>
            private static ServerRegistry Registry(TradingServer channel)
            {
                _channel = channel;
                var registry = new ServerRegistry(new EventAggregator(), null);
                registry.CurrentServer = new ServerInfo(ServerInfo.LiveAccountKey, "http://127.0.0.1/TradingApi", "http://127.0.0.1/", "http://127.0.0.1/");
                return registry;
            }

            private static ISession Session() => (ISession)new TradingServer(typeof(ISession), (name, args) =>
                name == nameof(ISession.GetAccountId) ? (object)(((IMarket)args[0]).MarketId == 401 ? 7001 : 0) : null).GetTransparentProxy();

            private static IMarketsService Markets() => (IMarketsService)new TradingServer(typeof(IMarketsService), (name, args) =>
                name == nameof(IMarketsService.GetMarketAsync) ? new ApiMarketInformationDTO { MarketId = (int)args[0] } : null).GetTransparentProxy();

            protected override ITradingApiClient CreateChannel(ServerInfo obj) => (ITradingApiClient)_channel.GetTransparentProxy();
        }

        private static TradingServer OrderServer() => new TradingServer(typeof(ITradingApiClient), (name, args) =>
            new ApiTradeOrderResponseDTO { OrderId = 9001 });

        private static T Sent<T>(TradingServer server, string method)
        {
            lock (server.Calls)
            {
                return (T)server.Calls.Single(c => c.Item1 == method).Item2[0];
            }
        }

        [Fact]
        public void ClosingAPositionSendsTheOppositeTradeWithThePositionToCloseInItsMarketsAccount()
        {
            var server = OrderServer();

            // The order the close dialog builds for long position 3001 of 2.5 in market 401.
            var response = new InMemoryTradingApiClient(server).Trade(new NewTradeOrderRequestDTO
            {
                MarketId = 401, Quantity = 2.5m, Direction = OrderDirection.Sell, Close = new[] { 3001 }, AutoRollover = true,
            }).Result;

            Assert.Equal(9001, response.OrderId);
            var sent = Sent<NewTradeOrderRequestDTO>(server, nameof(ITradingApiClient.Trade));
            Assert.Equal(new[] { 3001 }, sent.Close);
            Assert.Equal(OrderDirection.Sell, sent.Direction);
            Assert.Equal(2.5m, sent.Quantity);
            Assert.Equal(new[] { 401, 7001 }, new[] { sent.MarketId, sent.TradingAccountId });
        }

        [Fact]
        public void CancellingAnOrderSendsItsIdAndMarketInTheMarketsAccount()
        {
            var server = OrderServer();

            // As the cancel dialog calls it for pending order 3002 in the non-DMA market 401.
            var response = new InMemoryTradingApiClient(server).CancelOrder(3002, 401, false).Result;

            Assert.Equal(9001, response.OrderId);
            var sent = Sent<CancelOrderRequestDTO>(server, nameof(ITradingApiClient.CancelOrder));
            Assert.Equal(new[] { 3002, 401, 7001 }, new[] { sent.OrderId, sent.MarketId, sent.TradingAccountId });
        }

        [Fact]
        public void WatchlistPanelShowsTheListItWasOpenedForAndTheSavedWorkspaceKeepsIt()
        {
            var output = Shell.StartChainTests.Launch("WatchlistPanel", "new SolnoTix.Tests.Terminal.ListsTests.WatchlistPanel().Run()", "<runtime><legacyUnhandledExceptionPolicy enabled=\"1\" /></runtime>");
            Assert.Equal("opened: Indices (2), restored: Indices (2)" + Shell.StartChainTests.End, output);
        }

        /// <summary>
        /// "View › Watchlists › Indices" (ToolBarViewModel.OnOpenWatchlist) opens a watchlist panel
        /// as ViewFactory.CreateWatchlistView and ViewFactoryBase.CreateView make it, its state handed
        /// by TerminalWorkspaceService; the workspace is saved, and the next start restores the
        /// panel from it. Runs in the launcher's process.
        /// </summary>
        public sealed class WatchlistPanel
        {
            private IEventAggregator _aggregator;
            private TerminalWorkspaceService _workspaces;

            public string Run()
            {
                Shell.StartChainTests.LoadWpf();
                try
                {
                    return this.OpenSaveAndRestore();
                }
                catch (Exception e)
                {
                    return e.ToString();
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private string OpenSaveAndRestore()
            {
                // As the shell's App does at start.
                SolnoTix.TerminalModule.Module.InitXmlSerializer();
                var paths = new PathProvider { Brand = "WatchlistPanel" + Guid.NewGuid().ToString("N"), IsPortable = true };
                try
                {
                    this.Start(paths);
                    this.Activate(new Workspace());
                    var info = new PanelInfo(TerminalViews.Watchlist) { State = new WatchlistState { WatchlistId = 2 } };
                    var opened = this.Open(info);

                    // DockingServiceBase.OnSaveWorkspace: the panes' models (the wrapped contents).
                    var workspace = new Workspace();
                    this._aggregator.GetEvent<SaveViewModelStateEvent>().Publish(new SaveViewModelStateEventArgs(new IViewModelBase[] { opened }, GetStateAction.SaveWorkspace, workspace));
                    this._workspaces.Save(workspace, "Trading");

                    // The next start preloads the saved workspace; the layout's pane gets its state
                    // (DockingServiceBase.DockingHost_OnElementLoaded).
                    this.Start(paths);
                    this._workspaces.CurrentWorkspaceName = "Trading";
                    this._workspaces.PreloadCurrent();
                    this.Activate((Workspace)typeof(WorkspaceService).GetProperty("PreloadedWorkspace", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this._workspaces));
                    var layoutPane = new PanelInfo(TerminalViews.Watchlist, info.PanelId);
                    layoutPane.State = SolnoTix.UI.Business.WorkSpace.WorkspaceHelper.GetState(this._workspaces.Current, layoutPane);
                    var restored = this.Open(layoutPane);

                    return $"opened: {opened.SelectedWatchlist.Name} ({opened.WatchlistId}), restored: {restored.SelectedWatchlist.Name} ({restored.WatchlistId})";
                }
                finally
                {
                    if (Directory.Exists(paths.BrokerPath))
                    {
                        Directory.Delete(paths.BrokerPath, true);
                    }
                }
            }

            private void Start(IPathProvider paths)
            {
                System.Threading.SynchronizationContext.SetSynchronizationContext(new System.Threading.SynchronizationContext());
                this._aggregator = new EventAggregator();
                var fileSystem = new FileSystem();
                var logger = new NullLogger();
                this._workspaces = new TerminalWorkspaceService(this._aggregator, new StorageService(new PathBuilder(fileSystem, paths), fileSystem), logger, null, null, fileSystem, null, null, new TypeNamesXmlNormalize(logger));

                // As the bootstrapper sets it: the commands' analytics take the aggregator and logger from it.
                var container = new IxneDor.Container();
                container.RegisterInstance(this._aggregator);
                container.RegisterInstance<IxneDor.Logging.ILogger>(logger);
                Microsoft.Practices.ServiceLocation.ServiceLocator.SetLocatorProvider(() => new GALVENO.Services.Core.LightInjectServiceLocator(container));
            }

            /// <summary>
            /// WorkspaceService.Activate makes the workspace current; its bringing the WPF main
            /// window forward has no body here.
            /// </summary>
            private void Activate(Workspace workspace)
            {
                typeof(WorkspaceService).GetProperty(nameof(WorkspaceService.Current)).SetValue(this._workspaces, workspace);
            }

            /// <summary>
            /// ViewFactory.CreateWatchlistView's model and ViewFactoryBase.CreateView, over the
            /// account's lists 1 (FX) and 2 (Indices).
            /// </summary>
            private WatchlistViewModel Open(PanelInfo info)
            {
                var content = new WatchlistViewModel(Stand<IMarketsService>(), null, null, null, null, Stand<ISession>(), this._aggregator, null, null, null,
                    LoggedIn(Server(), this._aggregator), Stand<IWatchlistFactory>(), this._workspaces, null);
                var panel = new ContentDockableViewModel(content, null, this._aggregator);
                panel.SetViewInfo(info.ViewType, info.PanelId);
                this._aggregator.GetEvent<RestoreViewModelStateEvent>().Publish(new RestoreViewModelStateEventArgs(panel, info.State));
                return content;
            }

            private static T Stand<T>() => (T)new TradingServer(typeof(T), (name, args) => null).GetTransparentProxy();
        }
    }
}
