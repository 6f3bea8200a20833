/*
 * Compiles code packages, builds algorithm adapters from the results and announces every outcome
 * through PublishEvent. Compile writes into a temporary directory created once in the constructor
 * and picks a fresh assembly name so it does not repeat a name already loaded in the domain; it
 * returns an adapter. Publish writes IdText.dll into the repository's publish folder and returns
 * nothing. Both go through the private Compile, which analyzes successful results with the
 * strategy for the package type. The service also listens for package removal and asks the
 * matching strategy to drop that algorithm.
 */
using System.Linq;
using System.Reflection;
using PublishEventArgs = IxneDor.Business.Events.PublishEventArgs;
using IxneDor.Interfaces;
using GALVENO.Services;
using CydaFen.DeveloperModule.Business.Events;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.CodeRepository;
using SolnoTix.Charts.Services.Events;
using Prism.Events;
using System.IO;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace CydaFen.DeveloperModule.Business.Compilation
{
    public class CompilerService : ICompilerService
    {
        private readonly ICompiler _compiler;
        private readonly IReflectionService _reflectionService;
        private readonly ICompileStrategyProvider _strategyProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly IAlgorithmRepository _algoRepository;
        private readonly string _path;

        public CompilerService(IEventAggregator eventAggregator,
            IAlgorithmRepository algoRepository,
            IDirectoryManager directoryManager,
            IReflectionService reflectionService, ICompiler compiler,
            ICompileStrategyProvider strategyProvider)
        {
            if (eventAggregator == null) throw new System.ArgumentNullException(nameof(eventAggregator));

            _path = directoryManager.CreateTemporaryDirectory();
            _eventAggregator = eventAggregator;
            _algoRepository = algoRepository;
            _reflectionService = reflectionService;

            _compiler = compiler;
            _strategyProvider = strategyProvider;
            _eventAggregator.GetEvent<PackageRemoveEvent>().Subscribe(OnPackageRemoved);
        }

        public IAlgorithmAdapter Compile(ICodePackage package)
        {
            string file = Path.Combine(_path, GetUniqueAssemblyName(package.IdText));

            CompilationResults results = Compile(package, file);
           
            var algoAdapter = CrateAdapter(package, results);

            // The event is raised after adapter creation, so any error CrateAdapter adds to the
            // results reaches subscribers. It is raised whether or not compilation succeeded.
            RaisePublishEvent(results, package);

            return algoAdapter;
        }

        public void Publish(ICodePackage package)
        {
            // Publish uses a fixed file name per package, so publishing the same package again
            // targets the same path.
            string file = Path.Combine(_algoRepository.GetPublishFolder(package.Type), package.IdText + ".dll");

            CompilationResults results = Compile(package, file);

            RaisePublishEvent(results, package);
        }

        private void OnPackageRemoved(PackageRemoveEventArgs args)
        {
            GetStrategy(args.Package).RemoveUserAlgorithm(args.Package.Id);
        }

        private IAlgorithmAdapter CrateAdapter(ICodePackage package, CompilationResults res)
        {
            try
            {
                // No adapter is made without success, or when there is neither an in-memory
                // assembly nor an output path to load from.
                if (!res.IsSuccess || (res.CompiledAssembly == null && string.IsNullOrEmpty(res.OutputAssemblyPath)))
                    return null;

                var assembly = res.CompiledAssembly ?? _reflectionService.LoadAssembly(res.OutputAssemblyPath);

                return GetStrategy(package).CreateAdapter(assembly);
            }
            catch (System.Exception e)
            {
                // Failures are recorded as errors in the results with the full exception text, and
                // the method then returns null.
                res.Add(InfoType.Error, e.ToString());
            }

            return null;
        }

        private void RaisePublishEvent(CompilationResults results, ICodePackage package)
        {
            _eventAggregator.GetEvent<PublishEvent>().Publish(new PublishEventArgs(results, package));
        }

        private CompilationResults Compile(ICodePackage package, string assemblyPath)
        {
            try
            {
                var parameters = package.ToParameters();

                // Output is requested in memory while OutputAssembly still names the target file;
                // CrateAdapter prefers CompiledAssembly and loads this path only when that is
                // null.
                parameters.GenerateInMemory = true;
                parameters.OutputAssembly = assemblyPath;

                var res = _compiler.Compile(parameters);

                if (res.IsSuccess)
                    Analyze(package, res);

                return res;
            }
            catch (System.InvalidOperationException e)
            {
                // Only InvalidOperationException is turned into a results object that carries its
                // message; other exceptions propagate to the caller.
                return new CompilationResults(e.Message);
            }
        }

        private void Analyze(ICodePackage package, CompilationResults result)
        {
            try
            {
                GetStrategy(package).Analyze(result);
            }
            catch (System.Exception e)
            {
                // Analysis failures are added to the results instead of being thrown, so the
                // caller still gets the compiler output.
                result.Add(InfoType.Error, e.Message);
            }
        }

        private ICompileStrategy GetStrategy(ICodePackage package)
        {
            return _strategyProvider.GetStrategy(package);
        }

        private string GetUniqueAssemblyName(string name)
        {
            // Takes the loaded assembly names that start with the given name, maps each one to a
            // version number and orders the distinct versions so the highest comes first.
            var names = _reflectionService.GetDomainAssemblies().Select(e => e.GetName().Name).Where(e => e.StartsWith(name)).Select(GetVersion).Distinct().OrderByDescending(e => e).Select(e => e).ToArray();

            // Example: for name abc with abc and abc_2 loaded, the versions are 0 and 2, so the
            // result is abc_3. With no match the name is returned unchanged.
            return names.Length == 0 ? name : (name + "_" + (names[0] + 1));
        }

        private static int GetVersion(string name)
        {
            // A name without an underscore counts as version 0. Otherwise the text between the
            // first and second underscore is parsed as an integer.
            if (!name.Contains("_"))
                return 0;
            return int.Parse(name.Split('_')[1]);
        }
    }
}
