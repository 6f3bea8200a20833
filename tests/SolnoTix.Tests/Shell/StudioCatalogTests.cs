using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using CydaFen.DeveloperModule.Business.CodeRepository;
using CydaFen.DeveloperModule.Business.Compilation;
using CydaFen.DeveloperModule.Business.Docking;
using CydaFen.DeveloperModule.ViewModels;
using GALVENO.Services;
using GALVENO.Services.Core;
using GALVENO.Services.Logging;
using GALVENO.Services.Storage;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using IxneDor;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using IxneDor.Interfaces;
using IxneDor.Logging;
using LightInject;
using Microsoft.Practices.ServiceLocation;
using Prism.Modularity;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Charts.Services.CodeRepository;
using SolnoTix.Charts.Services.Indicators.Implementations;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Services;
using SolnoTix.Services.Interfaces;
using SolnoTix.UI.Business;
using Xunit;

namespace SolnoTix.Tests.Shell
{
    /// <summary>
    /// The development studio's start (003 App and Bootstrapper over 001/016's bootstrappers): its
    /// module catalog, its logger, the container as the bootstrappers configure it, the catalog's
    /// modules run by the module manager, then the services the start and the main menu resolve; through
    /// that container's code package repository and compiler service a new indicator and trading system
    /// are made from the templates, compiled and published, and the chart's runner runs the published
    /// indicator. It runs in the start chain's launcher, which loads the WPF reference assemblies: a
    /// service counts as built as far as Mono goes when it builds or stops only inside WPF.
    /// </summary>
    public class StudioCatalogTests
    {
        [Fact]
        public void StudioContainerBuildsItsServicesAndCreatesCompilesAndPublishesNewAlgorithms()
        {
            var output = StartChainTests.Launch("StudioChain", "new SolnoTix.Tests.Shell.StudioCatalogTests.Chain().Run()", "<runtime><legacyUnhandledExceptionPolicy enabled=\"1\" /></runtime>");
            Assert.True(output == StartChainTests.End, output);
        }

        /// <summary>
        /// The studio's start chain, in the launcher's process; it reports every service that can't be built.
        /// </summary>
        public sealed class Chain
        {
            private readonly StringBuilder _failures = new StringBuilder();

            public string Run()
            {
                StartChainTests.LoadWpf();

                // Only now may a method that names WPF types be compiled.
                this.RunChain();
                return this._failures.ToString();
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private void RunChain()
            {
                // BrandedApplication's constructor sets the configuration; the studio's bootstrapper adds no branded services module.
                Config.Initialize(new Config { Brand = "Test" });
                var catalog = StartChainTests.ReadCatalog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Shell", "StudioModuleCatalog.xaml"));

                // CiBootstrapper.CreateLogger.
                var paths = new PathProvider { Brand = "Studio" + Guid.NewGuid().ToString("N"), IsPortable = true };
                var log = new AppLogger(paths);
                AppLogger.Default = log;
                var logger = new PrismLoggerAdapter(log);

                var container = CreateContainer(catalog, logger, log, paths);
                Microsoft.Practices.ServiceLocation.ServiceLocator.SetLocatorProvider(() => container.GetInstance<IServiceLocator>());

                // InitializeModules, RegisterResources (with the studio's property registry).
                this.Check("modules", () => container.GetInstance<IModuleManager>().Run());
                this.Check("property registry", () => container.GetInstance<CydaFen.DeveloperModule.Business.PropertyRegistry.IPropertyRegistry>().LoadAll());
                foreach (var type in new[]
                {
                    typeof(IUISettings), typeof(IxneDor.Interfaces.Localization.ILocalizationRegistry), typeof(GALVENO.UI.Themes.IThemeRegistry),
                    typeof(CydaFen.DeveloperModule.Business.Indicators.IIndicatorManager), typeof(CydaFen.DeveloperModule.Business.Indicators.ITradingSystemManager),
                    typeof(GALVENO.Services.Localization.ILocalizationService), typeof(SolnoTix.Algo.Core.Interfaces.IChartLocalizationRegistry),
                })
                {
                    this.Check(type.Name, () => container.GetInstance(type));
                }

                // The chart services module's compiler, reflection service and runners (a new indicator runner per chart).
                this.Check("compiler", () => Assert.IsType<Compiler>(container.GetInstance<ICompiler>()));
                this.Check("reflection service", () => Assert.IsType<ReflectionService>(container.GetInstance<IReflectionService>()));
                this.Check("runners", () => Assert.NotSame(container.GetInstance<IIndicatorRunner>(), container.GetInstance<IIndicatorRunner>()));
                this.Check("trading system runner", () => Assert.NotNull(container.GetInstance<ITradingSystemRunner>()));

                // The services of the main menu's view model and of the view factory that builds the panels its View menu
                // opens through the docking service.
                foreach (var type in typeof(MainMenuViewModel).GetConstructors().Single().GetParameters().Concat(typeof(ViewFactory).GetConstructors().Single().GetParameters()).Select(p => p.ParameterType).Distinct())
                {
                    this.Check(type.Name, () => container.GetInstance(type));
                }

                // A new indicator and trading system from the templates, compiled and published; the chart's runner
                // runs the published indicator over three bars (index 0 is the newest).
                this.Check("new algorithms", () =>
                {
                    var packages = container.GetInstance<ICodePackageRepository>();
                    var compiler = container.GetInstance<ICompilerService>();
                    var algorithms = container.GetInstance<IAlgorithmRepository>();
                    ((IRunnable)packages).Start();
                    var indicator = packages.Create("My \"close\"", PackageType.Indicator, CodeLanguage.CSharp);
                    foreach (var package in new[] { indicator, packages.Create("My system", PackageType.Strategy, CodeLanguage.CSharp) })
                    {
                        Assert.Equal(package.Title, compiler.Compile(package).Name);
                        compiler.Publish(package);
                        Assert.True(File.Exists(Path.Combine(algorithms.GetPublishFolder(package.Type), package.IdText + ".dll")));
                    }

                    var runner = container.GetInstance<IIndicatorRunner>();
                    runner.Initialize(new NullMarketUtility(), new NullTradingUtility());
                    runner.RecalculateAll(new[] { 3m, 2m, 1m }.Select((c, i) => (IDataBar)new PriceBar { Date = new DateTime(2024, 1, 1).AddMinutes(-i), Close = c }).ToList());
                    var type = container.GetInstance<IReflectionService>().GetAssemblyTypesFrom(Path.Combine(algorithms.GetPublishFolder(PackageType.Indicator), indicator.IdText + ".dll")).Single(t => typeof(IAlgorithm).IsAssignableFrom(t));
                    var output = runner.Add(Guid.NewGuid(), type.AssemblyQualifiedName, new Dictionary<string, object>()).Outputs.Single().Series;
                    Assert.Equal(new[] { 3.0, 2.0, 1.0 }, new[] { output[0], output[1], output[2] });
                });

                // The run's own brand folder: logs, code packages and published algorithms.
                Directory.Delete(paths.BrokerPath, true);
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
        /// CommonBootstrapper.CreateContainer and the ConfigureContainer chain (CommonBootstrapper,
        /// CiBootstrapper, BrandedBootstrapper; the studio's bootstrapper adds nothing), the
        /// application being a stand-in; the app info and the interaction service, which read the
        /// running WPF application and start a WPF timer, are made without their constructors, as
        /// in the terminal's start chain.
        /// </summary>
        private static IContainer CreateContainer(IModuleCatalog catalog, Prism.Logging.ILoggerFacade logger, ILogger log, IPathProvider paths)
        {
            var container = new IxneDor.Container();
            container.EnableAnnotatedPropertyInjection();
            container.EnableAnnotatedConstructorInjection();
            container.ConstructorDependencySelector = new InjectTypeConstructorDependencySelector(container.ConstructorDependencySelector);

            var application = (IBrandedApplication)new StartChainTests.ApplicationProxy().GetTransparentProxy();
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

            container.RegisterInstance(typeof(IPathProvider), paths);
            container.RegisterInstance(typeof(ILogger), log);
            container.Register<IDispatcherLogger, DispatcherLogger>(new PerContainerLifetime());
            container.Register<IDispatcher, CiDispatcher>(new PerContainerLifetime());
            container.RegisterInstance(application);
            container.Register(typeof(IUISettings), Type.GetType("SolnoTix.UI.Business.UISettings, SolnoTix.UI"), new PerContainerLifetime());
            container.Register<CustomLocalizationManager>();

            var wpfBuilt = new[] { typeof(SolnoTix.UI.Business.Services.AppInfoProvider), typeof(SolnoTix.Controls.Services.InteractionService) };
            container.Override(r => wpfBuilt.Any(t => t.IsAssignableFrom(r.ImplementingType)), (f, r) =>
            {
                r.FactoryExpression = (Delegate)typeof(StartChainTests).GetMethod(nameof(StartChainTests.Unconstructed), BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(r.ImplementingType).Invoke(null, null);
                r.ImplementingType = null;
                return r;
            });
            return container;
        }
    }
}
