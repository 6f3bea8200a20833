/*
 * Compile strategy for indicators. It reads the system indicators from the categorizer once, at
 * construction, and passes them to the analyzer together with each successful compilation's
 * in-memory assembly.
 */
using System.Linq;
using System.Reflection;
using IxneDor.Helpers;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Core.Adapters;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Algo.Data;
using SolnoTix.Charts.Services.CodeRepository;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace CydaFen.DeveloperModule.Business.Compilation
{
    public class IndicatorCompileStrategy : CompileStrategyBase, IIndicatorCompileStrategy
    {
        private readonly IAlgorithmAdapter[] _indicators;

        public IndicatorCompileStrategy(
            AlgoAnalyzer algoAnalyzer, IIndicatorCategorizer indicatorRepository)
            : base(algoAnalyzer)
        {
            _indicators = indicatorRepository.GetObjects(ItemCategory.System).Cast<IAlgorithmAdapter>().ToArray();
        }

        public override IAlgorithmAdapter CreateAdapter(Assembly assembly)
        {
            // Only the first type TypeHelper returns is used; when it returns none, the result is
            // null.
            System.Type type = TypeHelper.GetTypes<IndicatorAttribute>(assembly, typeof(Indicator)).FirstOrDefault();

            return type != null ? new IndicatorAdapter(type, null) : null;
        }

        public override void Analyze(CompilationResults res)
        {
            // Relies on CompiledAssembly being set, which the compiler service requests through
            // GenerateInMemory.
            AlgoAnalyzer.AnalyzeIndicators(res, res.CompiledAssembly, _indicators);
        }
    }
}
