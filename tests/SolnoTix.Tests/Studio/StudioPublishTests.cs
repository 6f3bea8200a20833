/*
 * Drives one user indicator through the studio's life cycle in a temporary folder. A package
 * repository saves the source, a fresh repository reads it back, the compiler service compiles and
 * publishes it, and deleting the package frees its id again. The aggregator, the real file system
 * and the reflection service are shared fields, so the repositories and the compiler see the same
 * files and the same events. The outcome of Compile and Publish is read from the PublishEvent, so
 * the subscription must exist before the first Compile. The nested classes supply the code
 * repository's folders, the path provider and assembly loading, all rooted in one temp folder that
 * Dispose removes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using CydaFen.DeveloperModule.Business.CodeRepository;
using CydaFen.DeveloperModule.Business.Compilation;
using CydaFen.DeveloperModule.Business.Events;
using GALVENO.Services;
using GALVENO.Services.Interfaces;
using GALVENO.Services.Logging;
using GALVENO.Services.Core;
using GALVENO.Services.Storage;
using LightInject;
using Microsoft.Practices.ServiceLocation;
using Prism.Events;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.CodeRepository;
using SolnoTix.Charts.Services.Indicators.Implementations;
using Xunit;
using CodePackage = SolnoTix.Algo.Core.CodePackage;
using PublishEventArgs = IxneDor.Business.Events.PublishEventArgs;

namespace SolnoTix.Tests.Studio
{
    /// <summary>
    /// A user's indicator as the studio handles it: stored as a code package, compiled, published
    /// to the code repository's publish folder, and deleted, which also drops it from the
    /// analyzer's record so another package may take its name again. (AlgorithmRepository itself
    /// reads the built-in algorithm types of SolnoTix.UI, which Mono cannot load; its folders are
    /// given here by the same PathBuilder.)
    /// </summary>
    public sealed class StudioPublishTests : IDisposable
    {
        /// <summary>
        /// Unique per test instance: the "N" format gives 32 hex digits without dashes. It becomes
        /// the path provider's broker path, so the folders the test builds are under it.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "studio-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// One aggregator is shared by the compiler, both categorizers and every package
        /// repository, so the PublishEvent the compiler raises reaches the test's subscriber.
        /// </summary>
        private readonly EventAggregator _aggregator = new EventAggregator();
        private readonly FileSystem _fileSystem = new FileSystem();
        /// <summary>
        /// The same instance feeds the compiler and later inspects the published dll.
        /// </summary>
        private readonly DomainReflection _reflection = new DomainReflection();

        public void Dispose()
        {
            // Recursive delete; Directory.Delete throws DirectoryNotFoundException if nothing ever
            // created the root.
            Directory.Delete(_root, true);
        }

        [Fact]
        public void PublishedIndicatorIsStoredCompiledAndRemovedAgain()
        {
            // The factory's PathBuilder for the AlgorithmRepository assembly, rooted at the temp
            // folder, supplies every code and publish folder the test uses.
            var algorithms = new Folders(new PathBuilderFactory(_fileSystem, new Paths(_root)).CreatePathBuilder(typeof(AlgorithmRepository).Assembly), _fileSystem);
            // The adapters look up the chart translations through the locator; without one they
            // keep the attribute texts.
            var container = new ServiceContainer();
            // The registration resolves the registry to null, which is what the adapters get from
            // the locator.
            container.Register<IChartLocalizationRegistry>(factory => null);
            // This sets the process-wide locator, and it stays set after the test. DialogsTests
            // sets one the same way.
            ServiceLocator.SetLocatorProvider(() => new LightInjectServiceLocator(container));
            // One analyzer instance is shared by both compile strategies.
            var analyzer = new AlgoAnalyzer();
            var compiler = new CompilerService(_aggregator, algorithms, _fileSystem, _reflection, new Compiler(),
                new CompileStrategyProvider(
                    new IndicatorCompileStrategy(analyzer, new IndicatorCategorizer(algorithms, null, _aggregator)),
                    new TradingSystemCompileStrategy(analyzer, new TradingSystemCategorizer(algorithms, null, _aggregator))));
            // Only the last event is kept, so each assert after a Compile or Publish checks the
            // event of that call.
            PublishEventArgs published = null;
            _aggregator.GetEvent<PublishEvent>().Subscribe(e => published = e);
            // Format "B" wraps the GUID in braces. It becomes the id argument of the Indicator
            // attribute, and the second package reuses it to force a clash.
            var indicatorId = Guid.NewGuid().ToString("B");

            // The repository that saves the package is dropped at once; only the fresh one below
            // shows that the content came from disk.
            var package = NewPackage(algorithms, indicatorId);
            StartPackages(algorithms).Save(package);

            // The package is read back from its file, as at the studio's next start.
            var packages = StartPackages(algorithms);
            var stored = packages.GetById(package.Id);
            Assert.Equal(package.Code, stored.Code);

            // Compile returns the adapter, or null when it refuses, as the later asserts rely on.
            // The assert message joins the compiler output lines, so a failed build shows its
            // errors.
            var adapter = compiler.Compile(stored);
            Assert.True(published.Results.IsSuccess, string.Join("\n", published.Results.Output.Cast<string>()));
            Assert.Equal("StudioTrend", adapter.Name);

            compiler.Publish(stored);
            // GetPublishFolder creates the indicator publish folder on each call, so this path
            // never points into a missing directory. The dll is named after the package's IdText.
            var dll = Path.Combine(algorithms.GetPublishFolder(PackageType.Indicator), stored.IdText + ".dll");
            Assert.True(published.Results.IsSuccess);
            // Loading the written dll and finding the class shows that the published file holds
            // the compiled indicator.
            Assert.Contains(_reflection.GetAssemblyTypesFrom(dll), t => t.Name == "StudioTrend");

            // Another package may not take the published indicator's id while it is there.
            var other = NewPackage(algorithms, indicatorId);
            // A second package with the same attribute id, compiled while the first is published,
            // yields no adapter.
            Assert.Null(compiler.Compile(other));

            // The delete removes the source file and the repository entry, and frees the id, so
            // the same clashing package now compiles.
            packages.Delete(stored);
            Assert.False(File.Exists(stored.FileName));
            Assert.Null(packages.GetById(package.Id));
            Assert.NotNull(compiler.Compile(other));
        }

        /// <summary>
        /// Builds an unsaved indicator package in the indicator subfolder of the DataAndCache code
        /// folder. Its source declares one integer parameter with default 5 and one output series,
        /// with indicatorId as the attribute's second argument.
        /// </summary>
        private static CodePackage NewPackage(IAlgorithmRepository algorithms, string indicatorId)
        {
            return new CodePackage(PackageType.Indicator.CombinePath(algorithms.GetCodeFolder(FolderType.DataAndCache)))
            {
                Title = "StudioTrend",
                Type = PackageType.Indicator,
                Code = "using SolnoTix.Algo.Attributes;\nusing SolnoTix.Algo.Data;\nusing SolnoTix.Algo.Enums;\nusing SolnoTix.Algo.Interfaces;\n" +
                       "[Indicator(\"StudioTrend\", \"" + indicatorId + "\")]\npublic class StudioTrend : Indicator\n{\n" +
                       "  [Parameter(\"Periods\", ParameterType.Integer, DefaultValue = 5)] public int Period { get; set; }\n" +
                       "  [Output(\"Value\")] public IIndicatorDataSeries Value { get; set; }\n}\n"
            };
        }

        /// <summary>
        /// Each call builds a new repository over the same folders, aggregator and reflection
        /// service and starts it before use. The lambda makes a CodePackage for a given file path.
        /// </summary>
        private CodePackagePackageRepository StartPackages(IAlgorithmRepository algorithms)
        {
            var packages = new CodePackagePackageRepository(new NullLogger(), algorithms, _aggregator, null, _reflection,
                path => new CodePackage(path), _fileSystem, new ObjectStorage<CodePackage>());
            packages.Start();
            return packages;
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

            /// <summary>
            /// All four type lists are empty, so no built-in algorithms are offered.
            /// </summary>
            public Type[] Indicators => new Type[0];

            public Type[] TradingSystems => new Type[0];

            public Type[] SystemIndicators => new Type[0];

            public Type[] SystemTradingSystems => new Type[0];

            /// <summary>
            /// Code folders come straight from the path builder for the given folder type.
            /// </summary>
            public string GetCodeFolder(FolderType folderType) => _paths.GetFolderPath(folderType);

            public string GetPublishFolder(PackageType type)
            {
                // The publish folder is the PublishedData folder combined with the package type's
                // subfolder. CreateDirectory does nothing when it already exists.
                var path = type.CombinePath(_paths.GetFolderPath(FolderType.PublishedData));
                _fileSystem.Directory.CreateDirectory(path);
                return path;
            }

            /// <summary>
            /// Start, Stop and Dispose have nothing to load or release.
            /// </summary>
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

        /// <summary>
        /// Portable mode with the given root as broker path. Logs and scheduled packages go in
        /// subfolders of it, and relative paths come back unchanged.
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

            public string GetBrokerRelativePath(string path) => path;
        }

        private sealed class DomainReflection : IReflectionService
        {
            /// <summary>
            /// LoadFrom loads into the current domain, where the assembly stays for the rest of the
            /// process.
            /// </summary>
            public Type[] GetAssemblyTypesFrom(string fileName) => Assembly.LoadFrom(fileName).GetTypes();

            /// <summary>
            /// Always reports that no reload is needed.
            /// </summary>
            public bool AssembliesNeedToBeReloaded() => false;

            public Assembly GetEntryAssembly() => Assembly.GetEntryAssembly();

            public Assembly GetExecutingAssembly() => Assembly.GetExecutingAssembly();

            public Type GetTypeFromProgramId(string id) => Type.GetTypeFromProgID(id);

            public Assembly[] GetDomainAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public Assembly LoadAssembly(string path) => Assembly.LoadFrom(path);
        }
    }
}
