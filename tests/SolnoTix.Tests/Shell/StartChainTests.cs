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
using IxneDor;
using IxneDor.Interfaces;
using IxneDor.Logging;
using LightInject;
using Microsoft.Practices.ServiceLocation;
using Prism.Logging;
using Prism.Modularity;
using SolnoTix.Services;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Portfolio;
using SolnoTix.UI.Business;
using SolnoTix.TerminalModule.Services;
using SolnoTix.TerminalModule.Services.CommandLine;
using Xunit;
using Xunit.Abstractions;

namespace SolnoTix.Tests.Shell
{
    public class StartChainTests
    {
        private const string BrandedServicesType = "SolnoTix.Services.BrandedModule, SolnoTix.UI";
        private readonly ITestOutputHelper output;

        public StartChainTests(ITestOutputHelper output)
        {
            this.output = output;
        }

        [Fact]
        public void Discover()
        {
            var domain = AppDomain.CreateDomain("StartChain", null, AppDomain.CurrentDomain.SetupInformation);
            var chain = (Chain)domain.CreateInstanceAndUnwrap(typeof(Chain).Assembly.FullName, typeof(Chain).FullName);
            var text = chain.Run();
            File.WriteAllText("/tmp/startchain.txt", text);
        }

        public sealed class Chain : MarshalByRefObject
        {
            private readonly StringBuilder log = new StringBuilder();

            public string Run()
            {
                foreach (var name in new[] { "WindowsBase", "PresentationCore", "PresentationFramework" })
                {
                    LoadReferenceAssembly(name);
                }

                try
                {
                    this.RunChain();
                }
                catch (Exception e)
                {
                    this.log.AppendLine("FAILED: " + e);
                }

                return this.log.ToString();
            }

            private void RunChain()
            {
                Config.Initialize(new Config { Brand = "Test" });
                var catalog = ReadCatalog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Shell", "ModuleCatalog.xaml"));
                catalog.AddModule(new ModuleInfo("BrandedServices", BrandedServicesType));
                var parameters = CommandLineParameters.Create(null);
                var log = new TerminalAppLogger(new PathProvider { Brand = "Test", IsPortable = true }, parameters);
                var logger = new PrismLoggerAdapter(log);
                var container = CreateContainer(catalog, logger, log, parameters);
                foreach (var field in typeof(ServiceContainer).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(Action<LogEntry>)))
                {
                    field.SetValue(container, (Action<LogEntry>)(e => this.log.AppendLine("LI " + e.Level + ": " + e.Message)));
                }

                Microsoft.Practices.ServiceLocation.ServiceLocator.SetLocatorProvider(() => container.GetInstance<IServiceLocator>());
                try
                {
                    container.GetInstance<IModuleManager>().Run();
                }
                catch (Exception e)
                {
                    this.log.AppendLine("MODULES: " + e.ToString().Substring(0, 600));
                    var module = container.GetInstance<SolnoTix.TerminalModule.Module>();
                    foreach (var step in new[] { "RegisterDiagnosticMode", "RegisterMessages", "RegisterBehaviors", "RegisterRegions", "ConfigureServices" })
                    {
                        try
                        {
                            typeof(SolnoTix.TerminalModule.Module).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(module, null);
                        }
                        catch (Exception e2)
                        {
                            this.log.AppendLine("STEP " + step + ": " + e2.InnerException);
                        }
                    }
                }

                foreach (var type in new[] { typeof(IQueueFacade), typeof(IPortfolioService), typeof(IVersionValidator), typeof(ICommandLineService) })
                {
                    this.Try(container, type);
                }

                var vm = Type.GetType("SolnoTix.TerminalModule.ViewModels.Dialogs.TerminalLoginViewModel, SolnoTix.UI");
                foreach (var p in vm.GetConstructors().Single().GetParameters())
                {
                    this.Try(container, p.ParameterType);
                }

                foreach (var r in container.AvailableServices.ToArray())
                {
                    if (r.ServiceType.IsGenericTypeDefinition) continue;
                    try
                    {
                        container.GetInstance(r.ServiceType, r.ServiceName);
                    }
                    catch (Exception e)
                    {
                        var inner = e;
                        while (inner.InnerException != null) inner = inner.InnerException;
                        this.log.AppendLine("ALL " + r.ServiceType.FullName + " [" + r.ServiceName + "]: " + e.GetType().Name + " " + e.Message.Split('\n')[0] + " || " + inner.GetType().Name + ": " + inner.Message.Split('\n')[0]);
                    }
                }
            }

            private void Try(IServiceFactory container, Type type)
            {
                try
                {
                    container.GetInstance(type);
                    this.log.AppendLine("OK " + type.FullName);
                }
                catch (Exception e)
                {
                    this.log.AppendLine("FAIL " + type.FullName + ": " + e);
                }
            }
        }

        private static Assembly LoadReferenceAssembly(string name)
        {
            var root = Environment.GetEnvironmentVariable("NUGET_PACKAGES") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".nuget", "packages");
            var path = Directory.GetDirectories(Path.Combine(root, "microsoft.netframework.referenceassemblies.net48"))
                .Select(d => Path.Combine(d, "build", ".NETFramework", "v4.8", name + ".dll"))
                .FirstOrDefault(File.Exists);
            if (path == null)
            {
                return null;
            }

            var bytes = File.ReadAllBytes(path);
            var key = Encoding.ASCII.GetBytes("ReferenceAssemblyAttribute");
            for (var i = 0; i + key.Length <= bytes.Length; i++)
            {
                var j = 0;
                while (j < key.Length && bytes[i + j] == key[j])
                {
                    j++;
                }

                if (j == key.Length)
                {
                    bytes[i] = (byte)'r';
                }
            }

            return Assembly.Load(bytes);
        }

        private static Func<IServiceFactory, T> Uninitialized<T>()
        {
            return f =>
            {
                var provider = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(T));
                foreach (var value in new object[] { new Version(1, 0), "1.0", Config.Default })
                {
                    var name = value is Version ? "Version" : value is string ? "FullVersionText" : "Configuration";
                    for (var type = typeof(T); type != null; type = type.BaseType)
                    {
                        type.GetField("<" + name + ">k__BackingField", BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(provider, value);
                    }
                }
                return (T)provider;
            };
        }

        private static ModuleCatalog ReadCatalog(string path)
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

        private static IContainer CreateContainer(IModuleCatalog catalog, ILoggerFacade logger, ILogger log, CommandLineParameters parameters)
        {
            var container = new IxneDor.Container();
            container.EnableAnnotatedPropertyInjection();
            container.EnableAnnotatedConstructorInjection();
            container.ConstructorDependencySelector = new InjectTypeConstructorDependencySelector(container.ConstructorDependencySelector);

            var application = (IBrandedApplication)new ApplicationProxy().GetTransparentProxy();
            container.RegisterInstance<GALVENO.UI.Interfaces.IApplication>(application);
            container.RegisterInstance(logger);
            container.RegisterInstance(catalog);
            foreach (var info in catalog.Modules)
            {
                var type = Type.GetType(info.ModuleType);
                if (type != null)
                {
                    container.Register(type);
                }
            }

            container.RegisterInstance<IServiceLocator>(new LightInjectServiceLocator(container));
            container.Register<IContainer>(factory => container, new NoDisposableLifetimeScope());
            container.Register<IServiceFactory>(factory => container, new NoDisposableLifetimeScope());
            container.Register<IModuleInitializer, ModuleInitializer>(new PerContainerLifetime());
            container.Register<IModuleManager, ModuleManager>(new PerContainerLifetime());
            var eventAggregator = new Microsoft.Practices.Prism.Events.EventAggregator();
            container.RegisterInstance<Prism.Events.IEventAggregator>(eventAggregator);
            container.RegisterInstance<Microsoft.Practices.Prism.Events.IEventAggregator>(eventAggregator);
            container.Register<Prism.Regions.IRegionViewRegistry, Prism.Regions.RegionViewRegistry>(new PerContainerLifetime());
            container.Register<Prism.Regions.IRegionManager, Prism.Regions.RegionManager>(new PerContainerLifetime());

            container.RegisterInstance(typeof(IPathProvider), new PathProvider { Brand = "Test", IsPortable = true });
            container.RegisterInstance(typeof(ILogger), log);
            container.Register<GALVENO.Services.Logging.IDispatcherLogger, GALVENO.Services.Logging.DispatcherLogger>(new PerContainerLifetime());
            container.Register<GALVENO.Services.IDispatcher, CiDispatcher>(new PerContainerLifetime());
            container.RegisterInstance(application);
            container.Register(typeof(SolnoTix.UI.Business.IUISettings), Type.GetType("SolnoTix.UI.Business.UISettings, SolnoTix.UI"), new PerContainerLifetime());
            container.Register<SolnoTix.UI.Business.CustomLocalizationManager>();
            container.RegisterInstance(parameters);
            var monoClients = new Dictionary<Type, Type>
            {
                { typeof(SolnoTix.Services.Server.Clients.TradingApiClient), typeof(MonoTradingApiClient) },
                { typeof(SolnoTix.Services.Server.Clients.DmaTradingClient), typeof(MonoDmaTradingClient) },
                { typeof(SolnoTix.Services.Server.Clients.TradingApiServiceV2), typeof(MonoTradingApiServiceV2) },
            };
            container.Override(r => r.ImplementingType != null && monoClients.ContainsKey(r.ImplementingType), (f, r) =>
            {
                r.ImplementingType = monoClients[r.ImplementingType];
                return r;
            });
            var wpfBuilt = new[] { typeof(SolnoTix.UI.Business.Services.AppInfoProvider), typeof(SolnoTix.Controls.Services.InteractionService) };
            container.Override(r => wpfBuilt.Any(t => t.IsAssignableFrom(r.ImplementingType)), (f, r) =>
            {
                r.FactoryExpression = (Delegate)typeof(StartChainTests).GetMethod(nameof(Uninitialized), BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(r.ImplementingType).Invoke(null, null);
                r.ImplementingType = null;
                return r;
            });
            return container;
        }

        public sealed class MonoTradingApiClient : SolnoTix.Services.Server.Clients.TradingApiClient
        {
            public MonoTradingApiClient(SolnoTix.Services.Server.IServerRegistry serverRegistry, Prism.Events.IEventAggregator eventAggregator, ISession session, ILogger logger, Func<IMarketsService> marketsService, SolnoTix.Services.Server.Clients.DmaTradingClient dmaTradingClient, SolnoTix.Services.Server.Clients.ITradingApiServiceV2 tradingApiServiceV2)
                : base(serverRegistry, eventAggregator, session, logger, marketsService, dmaTradingClient, tradingApiServiceV2)
            {
            }

            protected override SolnoTix.Services.Server.Contracts.ITradingApiClient CreateChannel(SolnoTix.Services.Server.ServerInfo obj) => null;
        }

        public sealed class MonoDmaTradingClient : SolnoTix.Services.Server.Clients.DmaTradingClient
        {
            public MonoDmaTradingClient(ISession session, SolnoTix.Services.Server.IServerRegistry serverRegistry, Prism.Events.IEventAggregator eventAggregator, GALVENO.Services.Time.ITimeService timeService, Func<IMarketsService> marketService)
                : base(session, serverRegistry, eventAggregator, timeService, marketService)
            {
            }

            protected override SolnoTix.Services.Server.Clients.IDmaTradingClient CreateChannel(SolnoTix.Services.Server.ServerInfo obj) => null;
        }

        public sealed class MonoTradingApiServiceV2 : SolnoTix.Services.Server.Clients.TradingApiServiceV2
        {
            public MonoTradingApiServiceV2(ISession session, SolnoTix.Services.Server.IServerRegistry serverRegistry, Prism.Events.IEventAggregator eventAggregator, Func<IMarketsService> marketService)
                : base(session, serverRegistry, eventAggregator, marketService)
            {
            }

            protected override SolnoTix.Services.Server.Contracts.ITradingApiClientV2 CreateChannel(SolnoTix.Services.Server.ServerInfo obj) => null;
        }

        private sealed class ApplicationProxy : RealProxy
        {
            public ApplicationProxy()
                : base(typeof(IBrandedApplication))
            {
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object value = null;
                switch (call.MethodName)
                {
                    case "get_Configuration":
                        value = Config.Default;
                        break;
                    case "get_Broker":
                        value = "Test";
                        break;
                    case "get_Version":
                        value = new Version(1, 0);
                        break;
                    case "Equals":
                        value = ReferenceEquals(call.Args[0], this.GetTransparentProxy());
                        break;
                    case "GetHashCode":
                        value = 0;
                        break;
                }

                return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }
    }
}
