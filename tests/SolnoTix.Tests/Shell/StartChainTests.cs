using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Xml.Linq;
using GALVENO.Services.Core;
using GALVENO.Services.Storage;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using IxneDor;
using IxneDor.Interfaces;
using IxneDor.Logging;
using LightInject;
using Microsoft.Practices.ServiceLocation;
using Prism.Logging;
using Prism.Modularity;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Services;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Server;
using SolnoTix.Services.Server.Clients;
using SolnoTix.TerminalModule.Business.Notifications;
using SolnoTix.TerminalModule.Services;
using SolnoTix.TerminalModule.Services.CommandLine;
using SolnoTix.TerminalModule.ViewModels.Dialogs;
using SolnoTix.UI.Business;
using Xunit;

namespace SolnoTix.Tests.Shell
{
    /// <summary>
    /// The terminal's start (017 Bootstrapper over 001/016's bootstrappers) as the shell runs it: the
    /// shell's module catalog with the branded services module, the command-line parameters and
    /// logger, the container as the bootstrappers configure it, the catalog modules run by the module
    /// manager, then the services that the start, the login and the main window resolve. It runs in
    /// a process of its own that loads the WPF reference assemblies, so that WPF types load;
    /// WPF methods have no bodies there, so a service whose construction reaches WPF code counts as
    /// built as far as Mono goes when it stops inside WPF (and nowhere else).
    /// </summary>
    public class StartChainTests
    {
        /// <summary>
        /// The module BrandedBootstrapper.ConfigureBrandedServices adds for a brand that is not a forex brand.
        /// </summary>
        private const string BrandedServicesType = "SolnoTix.Services.BrandedModule, SolnoTix.UI";

        /// <summary>
        /// What the launcher writes after the call's result (the chain's failures).
        /// </summary>
        internal const string End = "end of the start chain";

        [Fact]
        public void TerminalContainerBuildsTheServicesOfTheStartTheLoginAndTheMainWindow()
        {
            // WPF objects whose constructors stopped are finalized into WPF code too, on the finalizer
            // thread: in the launcher that ends no process.
            var output = Launch("StartChain", "new SolnoTix.Tests.Shell.StartChainTests.Chain().Run()", "<runtime><legacyUnhandledExceptionPolicy enabled=\"1\" /></runtime>");
            Assert.True(output == End, output);
        }

        /// <summary>
        /// Runs the call in a process of its own, a launcher compiled beside the tests with the given
        /// configuration, and gives what the call returned followed by the end mark: Mono shares an
        /// assembly's loaded image among the application domains of a process.
        /// </summary>
        internal static string Launch(string name, string call, string configuration)
        {
            var directory = AppDomain.CurrentDomain.BaseDirectory;
            var launcher = Path.Combine(directory, name + ".exe");
            var compiled = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(
                new System.CodeDom.Compiler.CompilerParameters(new[] { typeof(Chain).Assembly.Location, "System.dll" }, launcher) { GenerateExecutable = true },
                "public static class Launcher { public static void Main() { System.Console.Write(" + call + " + End); System.Console.Out.Flush(); System.Diagnostics.Process.GetCurrentProcess().Kill(); } const string End = \"" + End + "\"; }");
            Assert.False(compiled.Errors.HasErrors, string.Join(Environment.NewLine, compiled.Errors.Cast<object>()));
            File.WriteAllText(launcher + ".config", "<configuration>" + configuration + "</configuration>");

            var start = new System.Diagnostics.ProcessStartInfo(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName, "\"" + launcher + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = directory
            };
            using (var process = System.Diagnostics.Process.Start(start))
            {
                // The launcher ends itself once it has written the call's result and the end mark:
                // on exit the runtime would call into the WPF assemblies, which have no bodies here.
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        /// <summary>
        /// The start chain, in the launcher's process; it reports every service that can't be built.
        /// </summary>
        public sealed class Chain
        {
            private readonly StringBuilder _failures = new StringBuilder();

            public string Run()
            {
                LoadWpf();

                // Only now may a method that names WPF types be compiled.
                this.RunChain();
                return this._failures.ToString();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void RunChain()
            {
                // BrandedApplication's constructor sets the configuration before the bootstrapper runs.
                Config.Initialize(new Config { Brand = "Test" });

                // The shell's catalog with the module ConfigureModuleCatalog adds (read as XML: XamlReader is WPF).
                var catalog = ReadCatalog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Shell", "ModuleCatalog.xaml"));
                catalog.AddModule(new ModuleInfo("BrandedServices", BrandedServicesType));

                // CreateAppLogger: the command line parsed first, the shell's logger over it; CreateLogger wraps it for Prism.
                var parameters = CommandLineParameters.Create(null);
                var log = new TerminalAppLogger(new PathProvider { Brand = "Test", IsPortable = true }, parameters);
                var container = CreateContainer(catalog, new PrismLoggerAdapter(log), log, parameters);
                Microsoft.Practices.ServiceLocation.ServiceLocator.SetLocatorProvider(() => container.GetInstance<IServiceLocator>());

                // InitializeModules. The Terminal module stops in PreloadData at the chart module's
                // cursors (WPF); its steps after that run one by one.
                this.Check("modules", () => container.GetInstance<IModuleManager>().Run());
                var module = container.GetInstance<SolnoTix.TerminalModule.Module>();
                foreach (var step in new[] { "RegisterDiagnosticMode", "RegisterMessages", "RegisterBehaviors", "RegisterRegions", "ConfigureServices" })
                {
                    this.Check(step, () => typeof(SolnoTix.TerminalModule.Module).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(module, null));
                }

                // Bootstrapper.Run, RegisterResources, the login dialog's view model and the streamers' runnable.
                var services = new List<Type> { typeof(IVersionValidator), typeof(ICommandLineService), typeof(IQueueFacade), typeof(IPortfolioService) };
                services.AddRange(typeof(TerminalLoginViewModel).GetConstructors().Single().GetParameters().Select(p => p.ParameterType));
                services.AddRange(new[] { typeof(SolnoTix.Services.Streaming.Streamers.IStreamerTracker), typeof(SolnoTix.Services.Interfaces.ISessionManager), typeof(SolnoTix.Services.ISessionManager), typeof(SolnoTix.Services.Notifications.Messages.IMessageVisitor), typeof(ITerminalMessageVisitor) });
                foreach (var type in services)
                {
                    this.Check(type.Name, () => container.GetInstance(type));
                }

                // The replacing registrations of the Terminal module win.
                this.Check("performance service", () => Assert.IsType<PerformanceService>(container.GetInstance<IPerformanceService>()));
                this.Check("trading system categorizer", () => Assert.Equal("TerminalTradingSystemCategorizer", container.GetInstance<ITradingSystemCategorizer>().GetType().Name));

                // The main menu asks for the indicators' quick list.
                this.Check("indicator quick list", () => Assert.NotNull(container.GetInstance<IIndicatorCategorizer>().GetObjects(ItemCategory.QuickList)));

                // The dialogs the interaction service builds from their model (ShowDialog<TView>).
                foreach (var view in new[]
                {
                    typeof(GALVENO.UI.Views.AboutView), typeof(SolnoTix.UI.Views.Dialogs.TwoFactorAuthenticationView),
                    typeof(SolnoTix.TerminalModule.Views.Dialogs.GenerateFakePricesView), typeof(SolnoTix.TerminalModule.Views.Dialogs.DiagnosticsSettingsView),
                    typeof(SolnoTix.TerminalModule.Views.Lists.EconomicCalendarFullListView), typeof(SolnoTix.TerminalModule.Views.Dialogs.DiagnosticsSendEmailFormView),
                    typeof(SolnoTix.TerminalModule.Views.ProfileEditorView), typeof(GALVENO.UI.Views.CefView),
                })
                {
                    this.Check(view.Name, () => container.GetInstance(typeof(Func<,>).MakeGenericType(typeof(IDialogViewModel), view)));
                }

                // Their models (ShowDialog<TView, TViewModel>), the busy dialog's, and the portfolio's money and currency services.
                foreach (var model in new[]
                {
                    typeof(SolnoTix.UI.ViewModels.Dialogs.TwoFactorAuthenticationViewModel), typeof(IBusyIndicatorViewModel), typeof(GALVENO.UI.ViewModels.Dialogs.CefViewModel),
                    typeof(SolnoTix.TerminalModule.ViewModels.Lists.Research.EconomicCalendarFullViewModel), typeof(IMoneyService), typeof(ICurrencyService),
                })
                {
                    this.Check(model.Name, () => container.GetInstance(model));
                }

                // The dialogs the chart's menus open: "Configure quick list" of the indicators, "Save template as...",
                // "Edit" of the template list, "Properties..." of each chart object; and the pending orders' "Market info".
                var chartObjectAdapter = typeof(SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.Common.IChartObjectPropertyAdapterViewModel<>);
                foreach (var model in typeof(SolnoTix.UI.ViewModels.InstrumentChart.IndicatorQuickListViewModel).Assembly.GetTypes()
                    .Where(t => t.IsClass && !t.IsAbstract && t.GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == chartObjectAdapter))
                    .Concat(new[]
                    {
                        typeof(SolnoTix.UI.ViewModels.InstrumentChart.IndicatorQuickListViewModel), typeof(SolnoTix.UI.ViewModels.Dialogs.ChartTemplateNameViewModel),
                        typeof(SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.IChartTemplatePropertyAdapterViewModel), typeof(SolnoTix.UI.ViewModels.Dialogs.ObjectViewModel),
                    }))
                {
                    this.Check(model.Name, () => container.GetInstance(model));
                }

                // Each panel's "Properties": its grid's EditablePropertyViewModelBase<TAdapter>.EditCommand asks the
                // container for the adapter (built over the property registry, whose colours are WPF's: registration checked).
                foreach (var panel in new[]
                {
                    "OpenPositions", "PendingOrders", "PriceAlerts", "ClosedOrders", "ClosedPositions", "AccountDetails", "AdvisorAccountDetails", "TradingActivity",
                    "AlertsActivity", "TradingSystemAlertsActivities", "NewsProperties", "PriceReport", "EconomicCalendarFullProperties", "Watchlist", "SearchForMarket",
                })
                {
                    var model = typeof(SolnoTix.TerminalModule.ViewModels.Properties.ViewModels.PropertyViewModel).GetProperty(panel).PropertyType;
                    while (!model.IsGenericType || model.GetGenericTypeDefinition() != typeof(SolnoTix.UI.ViewModels.Properties.EditablePropertyViewModelBase<>))
                    {
                        model = model.BaseType;
                    }

                    var adapter = model.GetGenericArguments().Single();
                    this.Check(panel + " properties", () => Assert.True(container.CanGetInstance(adapter, string.Empty), adapter.Name + " is not registered"));
                }
            }

            /// <summary>
            /// Runs the step; a failure counts unless it stops inside a WPF method, which has no body here.
            /// </summary>
            private void Check(string name, Action step)
            {
                try
                {
                    step();
                }
                catch (Exception e)
                {
                    var cause = e;
                    while (cause.InnerException != null)
                    {
                        cause = cause.InnerException;
                    }

                    if (!(cause is InvalidProgramException && cause.Message.Contains("System.Windows")))
                    {
                        this._failures.AppendLine(name + ": " + e);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the WPF reference assemblies of the .NET Framework reference assemblies package the
        /// build restored.
        /// </summary>
        internal static void LoadWpf()
        {
            foreach (var name in new[] { "WindowsBase", "PresentationCore", "PresentationFramework" })
            {
                LoadReferenceAssembly(name);
            }
        }

        /// <summary>
        /// Loads a WPF reference assembly, its reference-assembly mark turned into another attribute of
        /// the same name length (Mono refuses to run assemblies marked as reference assemblies).
        /// </summary>
        private static void LoadReferenceAssembly(string name)
        {
            var root = Environment.GetEnvironmentVariable("NUGET_PACKAGES") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".nuget", "packages");
            var path = Directory.GetDirectories(Path.Combine(root, "microsoft.netframework.referenceassemblies.net48"))
                .Select(d => Path.Combine(d, "build", ".NETFramework", "v4.8", name + ".dll"))
                .First(File.Exists);
            var bytes = File.ReadAllBytes(path);
            var key = Encoding.ASCII.GetBytes("ReferenceAssemblyAttribute");
            var other = Encoding.ASCII.GetBytes("CompilerGeneratedAttribute");
            for (var i = 0; i + key.Length <= bytes.Length; i++)
            {
                if (key.Select((b, j) => bytes[i + j] == b).All(equal => equal))
                {
                    Array.Copy(other, 0, bytes, i, other.Length);
                }
            }

            Assembly.Load(bytes);
        }

        internal static ModuleCatalog ReadCatalog(string path)
        {
            XNamespace prism = "http://prismlibrary.com/";
            var catalog = new ModuleCatalog();
            foreach (var element in XDocument.Load(path).Root.Elements(prism + "ModuleInfo"))
            {
                var info = new ModuleInfo((string)element.Attribute("ModuleName"), (string)element.Attribute("ModuleType"));
                foreach (var dependency in element.Elements(prism + "ModuleInfo.DependsOn").Elements())
                {
                    info.DependsOn.Add(dependency.Value);
                }

                catalog.AddModule(info);
            }

            return catalog;
        }

        /// <summary>
        /// CommonBootstrapper.CreateContainer and the ConfigureContainer chain (CommonBootstrapper,
        /// CiBootstrapper, BrandedBootstrapper, the shell's Bootstrapper), the application being a
        /// stand-in. Two things Mono can't do are set aside: the server clients' WCF channels (Mono
        /// gives their operations no serializer behavior) and the app info read from the running WPF
        /// application (with the interaction service's WPF timer), whose objects are made without
        /// their constructors.
        /// </summary>
        private static IContainer CreateContainer(IModuleCatalog catalog, ILoggerFacade logger, ILogger log, CommandLineParameters parameters)
        {
            var container = new IxneDor.Container();
            container.EnableAnnotatedPropertyInjection();
            container.EnableAnnotatedConstructorInjection();
            container.ConstructorDependencySelector = new InjectTypeConstructorDependencySelector(container.ConstructorDependencySelector);

            var application = (IBrandedApplication)new ApplicationProxy().GetTransparentProxy();
            container.RegisterInstance<IApplication>(application);
            container.RegisterInstance(logger);
            container.RegisterInstance(catalog);
            foreach (var info in catalog.Modules)
            {
                container.Register(Type.GetType(info.ModuleType));
            }

            container.RegisterInstance<IServiceLocator>(new LightInjectServiceLocator(container));
            container.Register<IContainer>(factory => container, new NoDisposableLifetimeScope());
            container.Register<IServiceFactory>(factory => container, new NoDisposableLifetimeScope());
            container.Register<IModuleInitializer, ModuleInitializer>(new PerContainerLifetime());
            container.Register<IModuleManager, ModuleManager>(new PerContainerLifetime());
            container.Register<Prism.Regions.IRegionManager, Prism.Regions.RegionManager>(new PerContainerLifetime());
            // The shell's bootstrapper runs on the UI thread, whose synchronization context the event aggregator keeps.
            System.Threading.SynchronizationContext.SetSynchronizationContext(new System.Threading.SynchronizationContext());
            var eventAggregator = new Microsoft.Practices.Prism.Events.EventAggregator();
            container.RegisterInstance<Prism.Events.IEventAggregator>(eventAggregator);
            container.RegisterInstance<Microsoft.Practices.Prism.Events.IEventAggregator>(eventAggregator);
            container.Register<Prism.Regions.IRegionViewRegistry, Prism.Regions.RegionViewRegistry>(new PerContainerLifetime());

            container.RegisterInstance(typeof(IPathProvider), new PathProvider { Brand = "Test", IsPortable = true });
            container.RegisterInstance(typeof(ILogger), log);
            container.Register<GALVENO.Services.Logging.IDispatcherLogger, GALVENO.Services.Logging.DispatcherLogger>(new PerContainerLifetime());
            container.Register<GALVENO.Services.IDispatcher, CiDispatcher>(new PerContainerLifetime());
            container.RegisterInstance(application);
            container.Register(typeof(IUISettings), Type.GetType("SolnoTix.UI.Business.UISettings, SolnoTix.UI"), new PerContainerLifetime());
            container.Register<CustomLocalizationManager>();
            container.RegisterInstance(parameters);

            var monoClients = new Dictionary<Type, Type>
            {
                { typeof(TradingApiClient), typeof(MonoTradingApiClient) },
                { typeof(DmaTradingClient), typeof(MonoDmaTradingClient) },
                { typeof(TradingApiServiceV2), typeof(MonoTradingApiServiceV2) },
            };
            container.Override(r => r.ImplementingType != null && monoClients.ContainsKey(r.ImplementingType), (f, r) =>
            {
                r.ImplementingType = monoClients[r.ImplementingType];
                return r;
            });
            var wpfBuilt = new[] { typeof(SolnoTix.UI.Business.Services.AppInfoProvider), typeof(SolnoTix.Controls.Services.InteractionService) };
            container.Override(r => wpfBuilt.Any(t => t.IsAssignableFrom(r.ImplementingType)), (f, r) =>
            {
                r.FactoryExpression = (Delegate)typeof(StartChainTests).GetMethod(nameof(Unconstructed), BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(r.ImplementingType).Invoke(null, null);
                r.ImplementingType = null;
                return r;
            });
            return container;
        }

        /// <summary>
        /// The object made without its constructor, holding the application's version and configuration.
        /// </summary>
        internal static Func<IServiceFactory, T> Unconstructed<T>()
        {
            return f =>
            {
                var value = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(T));
                foreach (var field in new object[] { new Version(1, 0), "1.0", Config.Default })
                {
                    var name = field is Version ? "Version" : field is string ? "FullVersionText" : "Configuration";
                    for (var type = typeof(T); type != null; type = type.BaseType)
                    {
                        type.GetField("<" + name + ">k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(value, field);
                    }
                }

                return (T)value;
            };
        }

        public sealed class MonoTradingApiClient : TradingApiClient
        {
            public MonoTradingApiClient(IServerRegistry serverRegistry, Prism.Events.IEventAggregator eventAggregator, ISession session, ILogger logger, Func<IMarketsService> marketsService, DmaTradingClient dmaTradingClient, ITradingApiServiceV2 tradingApiServiceV2)
                : base(serverRegistry, eventAggregator, session, logger, marketsService, dmaTradingClient, tradingApiServiceV2)
            {
            }

            protected override SolnoTix.Services.Server.Contracts.ITradingApiClient CreateChannel(ServerInfo obj) => null;
        }

        public sealed class MonoDmaTradingClient : DmaTradingClient
        {
            public MonoDmaTradingClient(ISession session, IServerRegistry serverRegistry, Prism.Events.IEventAggregator eventAggregator, GALVENO.Services.Time.ITimeService timeService, Func<IMarketsService> marketService)
                : base(session, serverRegistry, eventAggregator, timeService, marketService)
            {
            }

            protected override IDmaTradingClient CreateChannel(ServerInfo obj) => null;
        }

        public sealed class MonoTradingApiServiceV2 : TradingApiServiceV2
        {
            public MonoTradingApiServiceV2(ISession session, IServerRegistry serverRegistry, Prism.Events.IEventAggregator eventAggregator, Func<IMarketsService> marketService)
                : base(session, serverRegistry, eventAggregator, marketService)
            {
            }

            protected override SolnoTix.Services.Server.Contracts.ITradingApiClientV2 CreateChannel(ServerInfo obj) => null;
        }

        /// <summary>
        /// The application (017 App): the configuration, broker and version it gives.
        /// </summary>
        internal sealed class ApplicationProxy : RealProxy
        {
            public ApplicationProxy()
                : base(typeof(IBrandedApplication))
            {
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var values = new Dictionary<string, object>
                {
                    { "get_Configuration", Config.Default },
                    { "get_Broker", "Test" },
                    { "get_Version", new Version(1, 0) },
                    { "Equals", ReferenceEquals(call.Args.FirstOrDefault(), this.GetTransparentProxy()) },
                    { "GetHashCode", 0 },
                };
                values.TryGetValue(call.MethodName, out var value);
                return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
