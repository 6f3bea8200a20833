using System;
using System.IO;
using System.Linq;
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
using SolnoTix.TerminalModule.Services;
using SolnoTix.TerminalModule.Services.CommandLine;
using Xunit;

namespace SolnoTix.Tests.Shell
{
    /// <summary>
    /// The terminal's start (017 Bootstrapper over 001/016's bootstrappers) as far as it runs without
    /// PresentationFramework: the shell's module catalog, the command-line parameters and logger, the
    /// container as the bootstrappers configure it, and each catalog module created through it.
    /// </summary>
    public class StartChainTests
    {
        /// <summary>
        /// The module BrandedBootstrapper.ConfigureBrandedServices adds for a brand that is not a forex brand.
        /// </summary>
        private const string BrandedServicesType = "SolnoTix.Services.BrandedModule, SolnoTix.UI";

        [Fact]
        public void CatalogModulesAreCreatedThroughTheContainerAndThoseWithoutViewsInitialize()
        {
            // BrandedApplication's constructor sets the configuration before the bootstrapper runs.
            Config.Initialize(new Config { Brand = "Test" });

            // The shell's catalog with the module ConfigureModuleCatalog adds. XamlReader is
            // PresentationFramework (and Mono's System.Xaml cannot list Prism.Wpf's region types), so
            // the catalog's ModuleInfo elements are read as XML here.
            var catalog = ReadCatalog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Shell", "ModuleCatalog.xaml"));
            catalog.AddModule(new ModuleInfo("BrandedServices", BrandedServicesType));
            var names = catalog.Modules.Select(m => m.ModuleName).ToArray();
            Assert.Equal(new[] { "Controls", "ChartsServices", "Terminal", "BrandedServices" }, names);
            Assert.All(catalog.Modules.SelectMany(m => m.DependsOn), dependency => Assert.Contains(dependency, names));

            // CreateAppLogger: the command line parsed first, the shell's logger over it; CreateLogger wraps it for Prism.
            var parameters = CommandLineParameters.Create(null);
            var log = new TerminalAppLogger(new PathProvider { Brand = "Test", IsPortable = true }, parameters);
            var logger = new PrismLoggerAdapter(log);

            var container = CreateContainer(catalog, logger, log, parameters);

            // The module types exist and the container builds each as ModuleInitializer asks for it.
            foreach (var info in catalog.Modules)
            {
                var type = Type.GetType(info.ModuleType);
                Assert.True(type != null, info.ModuleName + ": " + info.ModuleType + " is not in SolnoTix.UI");
                Assert.IsAssignableFrom<IModule>(container.GetInstance<IServiceLocator>().GetInstance(type));
            }

            // The program's module manager over the modules whose Initialize
            // registers no views (Controls and Terminal register WPF views, which Mono cannot load).
            var runnable = new ModuleCatalog();
            foreach (var info in catalog.Modules.Where(m => m.ModuleName == "ChartsServices" || m.ModuleName == "BrandedServices"))
            {
                runnable.AddModule(info);
            }

            new ModuleManager(container.GetInstance<IModuleInitializer>(), runnable, logger).Run();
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

        /// <summary>
        /// CommonBootstrapper.CreateContainer and the ConfigureContainer chain (CommonBootstrapper,
        /// CiBootstrapper, the shell's Bootstrapper), without the parts that need a WPF application.
        /// </summary>
        private static IContainer CreateContainer(IModuleCatalog catalog, ILoggerFacade logger, ILogger log, CommandLineParameters parameters)
        {
            var container = new IxneDor.Container();
            container.EnableAnnotatedPropertyInjection();
            container.EnableAnnotatedConstructorInjection();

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

            container.RegisterInstance(typeof(IPathProvider), new PathProvider { Brand = "Test", IsPortable = true });
            container.RegisterInstance(typeof(ILogger), log);
            container.RegisterInstance(parameters);
            return container;
        }
    }
}
