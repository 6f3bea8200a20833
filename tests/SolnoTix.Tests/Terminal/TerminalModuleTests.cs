using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GALVENO.Services.Core;
using GALVENO.Services.Interfaces;
using GALVENO.Services.Logging;
using GALVENO.Services.Storage;
using GALVENO.Services.SystemEnvironment;
using GALVENO.Services.Time;
using GALVENO.UI.Workspaces;
using IxneDor.Business.Storage;
using SolnoTix.Charts.Alerts;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Interfaces;
using SolnoTix.Services.Events;
using SolnoTix.Services.SessionManagement;
using SolnoTix.Services.Streaming;
using SolnoTix.Services.Streaming.Adapters;
using SolnoTix.Services.Streaming.Streamers;
using SolnoTix.TerminalModule;
using SolnoTix.TerminalModule.Behaviors;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Diagnostics;
using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Settings;
using SolnoTix.TerminalModule.Business.Workspaces;
using SolnoTix.TerminalModule.Services.CommandLine;
using LightInject;
using Prism.Events;
using Xunit;

namespace SolnoTix.Tests.Terminal
{
    /// <summary>
    /// The terminal module in a real container, a chart alert on a price crossing its level, and a
    /// workspace through the storage.
    /// </summary>
    public class TerminalModuleTests
    {
        [Fact]
        public void ModuleRegistersAlertAndWorkspaceServicesBesideTheShellsParameters()
        {
            var container = new IxneDor.Container();
            var parameters = new CommandLineParameters();
            // Parse fills the parameters object in place; the user name asserted below comes from
            // the -user argument.
            new CommandLineParser("SolnoTix.exe -user trader1 -pass secret", parameters, null).Parse();
            // As the shell's bootstrapper does before the module runs.
            container.RegisterInstance(parameters);

            var module = new SolnoTix.TerminalModule.Module(container, null);
            // Initialize runs every step; under Mono the steps that name WPF views or view models (services,
            // commands, views, regions) cannot be loaded, so the steps that load run one by one.
            foreach (var step in new[] { "RegisterInstances", "RegisterMessages", "RegisterDiagnosticMode" })
            {
                // The steps run in this order, found as non-public instance methods by name; a
                // renamed step makes GetMethod return null and the call throw.
                typeof(SolnoTix.TerminalModule.Module).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(module, null);
            }

            var services = container.AvailableServices.Select(s => s.ServiceType).ToList();
            Assert.Contains(typeof(IAlertService), services);
            Assert.Contains(typeof(ITerminalWorkspaceService), services);
            // Same, not Equal: after the module's own registrations, the container still hands
            // back the very instance the test registered.
            Assert.Same(parameters, container.GetInstance<CommandLineParameters>());
            Assert.Equal("trader1", container.GetInstance<CommandLineParameters>().UserName);
        }

        [Fact]
        public void AlertFiresOnlyWhenThePriceCrossesItsLevelTheWayTheConditionSays()
        {
            // Runtime.GetValue returns the current Price for any source, so all three lines see
            // the same value on each tick.
            var runtime = new Runtime();
            var over = new HorizontalLine(10m) { Alert = new AlertInfo { Condition = AlertCondition.CrossesOverLevel } };
            var under = new HorizontalLine(10m) { Alert = new AlertInfo { Condition = AlertCondition.CrossesUnderLevel } };
            // Level 11 is reached exactly at the second tick and left from there, so it is neither
            // crossed over nor crossed under.
            var touch = new HorizontalLine(11m) { Alert = new AlertInfo { Condition = AlertCondition.CrossesLevel } };

            var matches = new List<AlertMatchInfo>();
            foreach (var price in new[] { 9m, 11m, 9.5m })
            {
                runtime.Price = price;
                // A new visitor on each tick means Matches holds only that tick's matches;
                // SingleOrDefault also fails if two lines match on one tick.
                var visitor = new AlertEvaluatorVisitor(runtime, new Locator());
                over.Accept(visitor);
                under.Accept(visitor);
                touch.Accept(visitor);
                matches.Add(visitor.Matches.SingleOrDefault());
            }

            // The first tick only records the price; 9 -> 11 rises through 10; 11 -> 9.5 falls
            // through it. Touching 11 exactly is no cross.
            Assert.Null(matches[0]);
            Assert.Same(over, matches[1].Object);
            // Levels holds the level that was crossed, not the price that crossed it.
            Assert.Equal(new[] { 10m }, matches[1].Levels);
            Assert.Same(under, matches[2].Object);
        }

        [Fact]
        public void EditAlertCannotRunBeforeItsParameterIsBound()
        {
            // Only Status is answered, as logged in; every other member is null.
            var session = Stand<SolnoTix.Services.Interfaces.ISession>.Make(call => call.MethodName == "get_Status" ? (object)SolnoTix.Services.SessionManagement.SessionStatus.LoggedIn : null);
            // The dialogs' service names WPF types, so none is given; asking whether a command can run uses none.
            var commands = new AlertCommands(null, Stand<IAlertService>.Make(call => null), session, new EventAggregator());

            // A button asks its command before the binding of its parameter has a value.
            Assert.False(commands.EditCommand.CanExecute(null));
        }

        [Fact]
        public void EachSessionTracksTheDispatcherInAFolderOfItsUserUnderTheBasePath()
        {
            var aggregator = new EventAggregator();
            var user = "trader1";
            var folders = new List<string>();
            // Records the first argument of every call to the directory manager, in call order.
            var directory = Stand<IxneDor.Interfaces.IDirectoryManager>.Make(call => { folders.Add((string)call.GetArg(0)); return null; });
            var behavior = new DispatcherTrackerBehavior(aggregator,
                Stand<SolnoTix.Services.Interfaces.ISession>.Make(call => call.MethodName == "get_LogOnUserName" ? user : null),
                Stand<IxneDor.Logging.ILogger>.Make(call => null),
                Stand<IxneDor.Interfaces.IFileSystem>.Make(call => call.MethodName == "get_Directory" ? directory : null),
                Stand<IDispatcherDiagnostics>.Make(call => null), Stand<IConfigFile>.Make(call => "C:\\Tracking\\"), Stand<ITimeService>.Make(call => null));

            var status = aggregator.GetEvent<SessionStatusChangedEvent>();
            // A login, then a logout, then, after the user changes, a second login.
            status.Publish(new SessionStatusChangedEventArgs(SessionStatus.LoggedOut, SessionStatus.LoggedIn));
            status.Publish(new SessionStatusChangedEventArgs(SessionStatus.LoggedIn, SessionStatus.LoggedOut));
            user = "trader2";
            status.Publish(new SessionStatusChangedEventArgs(SessionStatus.LoggedOut, SessionStatus.LoggedIn));

            // The base folder at the start, then one folder per session's user beside each other.
            Assert.Equal(new[] { "C:\\Tracking\\", "C:\\Tracking\\trader1\\", "C:\\Tracking\\trader2\\" }, folders);
            // Keeps the behavior reachable until the end of the test, so it cannot be collected
            // while events are still being published to it.
            GC.KeepAlive(behavior);
        }

        [Fact]
        public void ClientLoggingStartedBeforeThePricesAreSubscribedLogsTheirDataOnceTheyAre()
        {
            // A unique folder per run keeps parallel or repeated runs from reading each other's
            // log files.
            var root = Path.Combine(Path.GetTempPath(), "solnotix-ls-" + Guid.NewGuid().ToString("N"));
            try
            {
                var aggregator = new EventAggregator();
                var prices = new PriceStreamerAdapter(aggregator);
                var streamer = new PellaLixStreamer(new LsClient(), Stand<IStreamerLogger>.Make(call => null), aggregator,
                    Stand<SolnoTix.Services.Interfaces.ISession>.Make(call => null), new DataAdapter[] { prices }, type => Stand<INamedLogger>.Make(call => null));
                var fileSystem = new FileSystem();
                // Storage is rooted at root through Paths, so the log file is written inside the
                // temporary folder. The tracker returns the one streamer for every call.
                var diagnostics = new ClientLevelLoggingDiagnostics(new StorageService(new PathBuilder(fileSystem, new Paths(root)), fileSystem),
                    new LoggerService(), Stand<IStreamerTracker>.Make(call => new IStreamer[] { streamer }), aggregator);

                // Logging is turned on for the price streamer before any market is subscribed.
                diagnostics.Start(new LightStreamers { PriceStreamer = true });
                // An adapter stores the key of a subscription after the event it raises, so the filter
                // takes the first market's key when the second is subscribed.
                prices.Subscribe(1);
                prices.Subscribe(2);
                // Writes straight to the LSClient log4net logger that the diagnostics capture.
                log4net.LogManager.GetLogger("LSClient").Info("Read data: 1,1|1.2345|1.2347");
                diagnostics.Stop();

                // Single requires exactly one LSClient.txt anywhere under root. The expected text
                // stops at the first price.
                Assert.Contains("Read data: 1,1|1.2345", File.ReadAllText(Directory.GetFiles(root, "LSClient.txt", SearchOption.AllDirectories).Single()));
            }
            finally
            {
                // Runs even when an assert fails, so the folder never outlives the test.
                if (Directory.Exists(root))
                {
                    Directory.Delete(root, true);
                }
            }
        }

        [Fact]
        public void WorkspaceSavedIsLoadedBackFromTheStorage()
        {
            var root = Path.Combine(Path.GetTempPath(), "solnotix-ws-" + Guid.NewGuid().ToString("N"));
            try
            {
                var fileSystem = new FileSystem();
                var storage = new StorageService(new PathBuilder(fileSystem, new Paths(root)), fileSystem);
                var logger = new NullLogger();
                // Each call builds a fresh service with its own aggregator, so the workspace read
                // back must come from storage rather than memory.
                Func<TerminalWorkspaceService> create = () => new TerminalWorkspaceService(new EventAggregator(), storage, logger, null, null, fileSystem, null, null, new TypeNamesXmlNormalize(logger));

                var layout = System.Text.Encoding.UTF8.GetBytes("layout-1");
                var workspace = new Workspace { LayoutState = layout };
                workspace.States.Add("Watchlist", "EURUSD");
                // Saved by one service under the name "Trading" and read back by a second one.
                create().Save(workspace, "Trading");

                var service = create();
                service.CurrentWorkspaceName = "Trading";
                // The name must be set before PreloadCurrent, which loads the workspace of that
                // name.
                service.PreloadCurrent();

                // A named workspace was found, so the system workspace was not preloaded in its
                // place.
                Assert.False(service.IsSystemPreloaded);
                var text = service.GetText(new WorkspaceShortcut("Trading", false));
                // The layout bytes are stored in the text as Base64.
                Assert.Contains(Convert.ToBase64String(layout), text);
                Assert.Contains("EURUSD", text);
            }
            finally
            {
                if (Directory.Exists(root))
                {
                    Directory.Delete(root, true);
                }
            }
        }

        /// <summary>
        /// Supplies no ticks and no signal sources; every value asked for is the one settable
        /// Price.
        /// </summary>
        private sealed class Runtime : IAlertRuntime
        {
            public decimal Price { get; set; }

            public ITick Tick => null;

            public ITick PrevTick => null;

            public IEnumerable<SignalSourceInfo> GetSources(Guid frameId) => Enumerable.Empty<SignalSourceInfo>();

            public decimal? GetValue(SignalSourceInfo info) => this.Price;
        }

        private sealed class Locator : IServiceLocator
        {
            /// <summary>
            /// Every lookup throws, so a horizontal line that asked for any chart service would
            /// fail the test.
            /// </summary>
            public T Resolve<T>() => throw new InvalidOperationException("A horizontal line needs no chart service.");

            public T Resolve<T>(string name) => this.Resolve<T>();

            public T Resolve<T>(Guid frameId) => this.Resolve<T>();
        }

        /// <summary>
        /// Places every path under the given root, with logs and scheduled packages in its
        /// subfolders.
        /// </summary>
        private sealed class Paths : IPathProvider
        {
            public Paths(string root)
            {
                this.BrokerPath = root;
            }

            public string Brand => "Test";

            public bool IsPortable => true;

            public string BrokerPath { get; }

            public string LogsFolderPath => Path.Combine(this.BrokerPath, "Logs");

            public string ScheduledPackageFolderPath => Path.Combine(this.BrokerPath, "Scheduled");

            /// <summary>
            /// Returns the path unchanged, with nothing made relative to the root.
            /// </summary>
            public string GetBrokerRelativePath(string path) => path;
        }
    }
}
