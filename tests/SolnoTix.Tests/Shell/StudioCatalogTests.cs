using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using GALVENO.Services;
using GALVENO.Services.Core;
using GALVENO.Services.Logging;
using GALVENO.Services.Storage;
using GALVENO.UI.Core;
using IxneDor;
using IxneDor.Interfaces;
using IxneDor.Logging;
using LightInject;
using Microsoft.Practices.ServiceLocation;
using Prism.Modularity;
using SolnoTix.Algo.Core;
using SolnoTix.Charts.Services.CodeRepository;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Services;
using Xunit;

namespace SolnoTix.Tests.Shell
{
    /// <summary>
    /// The development studio's start (003 shell): the modules its catalog names, as the module
    /// manager loads them from SolnoTix.UI. (The catalog is read as XML: XamlReader is
    /// PresentationFramework, which Mono lacks.)
    /// </summary>
    public class StudioCatalogTests
    {
        [Fact]
        public void StudioCatalogNamesModulesOfTheLibraryAndTheirDependencies()
        {
            var modules = ReadCatalog();

            var names = modules.Select(m => m.ModuleName).ToArray();
            Assert.Equal(new[] { "Controls", "ChartsServices", "DeveloperModule" }, names);
            foreach (var info in modules)
            {
                var type = Type.GetType(info.ModuleType);
                Assert.True(type != null, info.ModuleName + ": " + info.ModuleType + " is not in SolnoTix.UI");
                Assert.True(typeof(IModule).IsAssignableFrom(type), info.ModuleType + " is no module");
                Assert.All(info.DependsOn, dependency => Assert.Contains(dependency, names));
            }
        }

        /// <summary>
        /// The container as the studio's bootstrappers configure it (CommonBootstrapper, CiBootstrapper;
        /// the studio adds no branded services module), the catalog's modules built through it and
        /// the chart services module run by the module manager. The developer module's Initialize names
        /// the studio's WPF views and view models, which Mono cannot load, so its registrations are not
        /// run here.
        /// </summary>
        [Fact]
        public void StudioContainerBuildsTheCatalogModulesAndTheChartServicesTheStudioCompilesAndRunsWith()
        {
            Config.Initialize(new Config { Brand = "Test" });
            var paths = new PathProvider { Brand = "Test", IsPortable = true };
            var log = new AppLogger(paths);
            var logger = new PrismLoggerAdapter(log);
            var catalog = new ModuleCatalog();
            foreach (var info in ReadCatalog())
            {
                catalog.AddModule(info);
            }

            var container = new IxneDor.Container();
            container.EnableAnnotatedPropertyInjection();
            container.EnableAnnotatedConstructorInjection();
            container.RegisterInstance<Prism.Logging.ILoggerFacade>(logger);
            container.RegisterInstance<IModuleCatalog>(catalog);
            foreach (var info in catalog.Modules)
            {
                container.Register(Type.GetType(info.ModuleType));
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
            container.RegisterInstance(typeof(IPathProvider), paths);
            container.RegisterInstance(typeof(ILogger), log);
            container.Register<IDispatcherLogger, DispatcherLogger>(new PerContainerLifetime());
            container.Register<IDispatcher, CiDispatcher>(new PerContainerLifetime());

            foreach (var info in catalog.Modules)
            {
                Assert.IsAssignableFrom<IModule>(container.GetInstance<IServiceLocator>().GetInstance(Type.GetType(info.ModuleType)));
            }

            var chartServices = new ModuleCatalog();
            chartServices.AddModule(catalog.Modules.Single(m => m.ModuleName == "ChartsServices"));
            new ModuleManager(container.GetInstance<IModuleInitializer>(), chartServices, logger).Run();

            Assert.IsType<Compiler>(container.GetInstance<ICompiler>());
            Assert.IsType<ReflectionService>(container.GetInstance<IReflectionService>());
            Assert.NotSame(container.GetInstance<IIndicatorRunner>(), container.GetInstance<IIndicatorRunner>());
            Assert.NotNull(container.GetInstance<ITradingSystemRunner>());
        }

        private static ModuleInfo[] ReadCatalog()
        {
            XNamespace prism = "http://prismlibrary.com/";
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Shell", "StudioModuleCatalog.xaml");
            return XDocument.Load(path).Root.Elements(prism + "ModuleInfo").Select(e =>
            {
                var info = new ModuleInfo((string)e.Attribute("ModuleName"), (string)e.Attribute("ModuleType"));
                foreach (var dependency in e.Elements(prism + "ModuleInfo.DependsOn").Elements())
                {
                    info.DependsOn.Add(dependency.Value);
                }

                return info;
            }).ToArray();
        }
    }
}
