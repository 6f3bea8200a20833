using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using CydaFen.DeveloperModule.Business.CodeRepository;
using CydaFen.DeveloperModule.Business.Compilation;
using CydaFen.DeveloperModule.Business.Events;
using GALVENO.Services;
using GALVENO.Services.Core;
using GALVENO.Services.Interfaces;
using GALVENO.Services.Logging;
using GALVENO.Services.Storage;
using GALVENO.UI.Services;
using GALVENO.UI.Workspaces;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using LightInject;
using Microsoft.Practices.ServiceLocation;
using Prism.Events;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Core.Adapters;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Charts.Services.CodeRepository;
using SolnoTix.Charts.Services.Indicators.Implementations;
using Xunit;
using CodePackage = SolnoTix.Algo.Core.CodePackage;
using PublishEventArgs = IxneDor.Business.Events.PublishEventArgs;

namespace SolnoTix.Tests.Studio
{
    /// <summary>
    /// The studio's shipped resources (015 Properties/Resources): a new indicator and trading system
    /// made from the templates compile and publish, and the terminal's runner runs the published
    /// indicator; the first start preloads the default workspace. (AlgorithmRepository reads the
    /// built-in algorithm types of SolnoTix.UI, which Mono cannot load; its folders are given by
    /// the same PathBuilder.)
    /// </summary>
    public sealed class StudioTemplatesTests : IDisposable
    {
        private readonly PathProvider _paths = new PathProvider { Brand = "Studio" + Guid.NewGuid().ToString("N"), IsPortable = true };
        private readonly FileSystem _fileSystem = new FileSystem();

        public void Dispose()
        {
            if (Directory.Exists(_paths.BrokerPath))
            {
                Directory.Delete(_paths.BrokerPath, true);
            }
        }

        [Fact]
        public void IndicatorAndTradingSystemFromTheTemplatesCompilePublishAndTheIndicatorRunsOnBars()
        {
            var aggregator = new EventAggregator();
            var reflection = new ReflectionService();
            var algorithms = new Folders(new PathBuilderFactory(_fileSystem, _paths).CreatePathBuilder(typeof(AlgorithmRepository).Assembly), _fileSystem);
            // The adapters look up the chart translations through the locator; without one they
            // keep the attribute texts.
            var locator = new ServiceContainer();
            locator.Register<IChartLocalizationRegistry>(factory => null);
            ServiceLocator.SetLocatorProvider(() => new LightInjectServiceLocator(locator));
            var analyzer = new AlgoAnalyzer();
            var compiler = new CompilerService(aggregator, algorithms, _fileSystem, reflection, new Compiler(),
                new CompileStrategyProvider(
                    new IndicatorCompileStrategy(analyzer, new IndicatorCategorizer(algorithms, null, aggregator)),
                    new TradingSystemCompileStrategy(analyzer, new TradingSystemCategorizer(algorithms, null, aggregator))));
            var packages = new CodePackagePackageRepository(new NullLogger(), algorithms, aggregator, null, reflection,
                path => new CodePackage(path), _fileSystem, new ObjectStorage<CodePackage>());
            packages.Start();
            PublishEventArgs published = null;
            aggregator.GetEvent<PublishEvent>().Subscribe(e => published = e);

            var indicator = packages.Create("My \"close\"", PackageType.Indicator, CodeLanguage.CSharp);
            var system = packages.Create("My system", PackageType.Strategy, CodeLanguage.CSharp);

            foreach (var package in new[] { indicator, system })
            {
                Assert.True(File.Exists(package.FileName));
                var adapter = compiler.Compile(package);
                Assert.True(published.Results.IsSuccess, string.Join("\n", published.Results.Output.Cast<string>()));
                Assert.Equal(package.Title, adapter.Name);
                compiler.Publish(package);
                Assert.True(published.Results.IsSuccess, string.Join("\n", published.Results.Output.Cast<string>()));
            }

            // The terminal takes the published indicator's type and runs it over a chart's bars
            // (index 0 is the newest bar).
            var dll = Path.Combine(algorithms.GetPublishFolder(PackageType.Indicator), indicator.IdText + ".dll");
            var type = reflection.GetAssemblyTypesFrom(dll).Single(t => typeof(IAlgorithm).IsAssignableFrom(t));
            var runner = new IndicatorRunner(new NullLogger(), (id, algorithm) => new IndicatorAdapter(id, algorithm, null));
            runner.Initialize(new NullMarketUtility(), new NullTradingUtility());
            runner.RecalculateAll(new[] { 3m, 2m, 1m }.Select((c, i) => (IDataBar)new PriceBar
            {
                Date = new DateTime(2024, 1, 1).AddMinutes(-i), Open = c, High = c + 1, Low = c - 1, Close = c
            }).ToList());

            var output = runner.Add(Guid.NewGuid(), type.AssemblyQualifiedName, new Dictionary<string, object>()).Outputs.Single().Series;
            Assert.Equal(new[] { 3.0, 2.0, 1.0 }, new[] { output[0], output[1], output[2] });
        }

        [Fact]
        public void FirstStartPreloadsTheShippedDefaultWorkspace()
        {
            // The studio's resources, as 015 Module gives them to the system workspaces storage.
            var resources = (ResourceManager)typeof(CydaFen.DeveloperModule.Module).Assembly
                .GetType("CydaFen.DeveloperModule.Properties.Resources")
                .GetProperty("ResourceManager", BindingFlags.NonPublic | BindingFlags.Static)
                .GetValue(null);
            var logger = new NullLogger();
            var service = new WorkspaceService(new EventAggregator(), new StorageService(new PathBuilder(_fileSystem, _paths), _fileSystem),
                logger, new SingleSystemWorkspacesStorage(resources), new TypeNamesXmlNormalize(logger));

            service.PreloadCurrent();

            Assert.True(service.IsSystemPreloaded);
            Assert.Equal("Default", service.CurrentWorkspaceName);
        }

        /// <summary>
        /// The code repository's folders and (here no) algorithm types.
        /// </summary>
        private sealed class Folders : IAlgorithmRepository
        {
            private readonly IPathBuilder _paths;
            private readonly FileSystem _fileSystem;

            public Folders(IPathBuilder paths, FileSystem fileSystem)
            {
                _paths = paths;
                _fileSystem = fileSystem;
            }

            public Type[] Indicators => new Type[0];

            public Type[] TradingSystems => new Type[0];

            public Type[] SystemIndicators => new Type[0];

            public Type[] SystemTradingSystems => new Type[0];

            public string GetCodeFolder(FolderType folderType) => _paths.GetFolderPath(folderType);

            public string GetPublishFolder(PackageType type)
            {
                var path = type.CombinePath(_paths.GetFolderPath(FolderType.PublishedData));
                _fileSystem.Directory.CreateDirectory(path);
                return path;
            }

            public void Start()
            {
            }

            public void Stop()
            {
            }

            public void Dispose()
            {
            }
        }
    }
}
