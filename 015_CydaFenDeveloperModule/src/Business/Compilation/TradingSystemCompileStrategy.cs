/*
 * Compile strategy for trading systems. It takes a one-time snapshot of the system trading systems
 * from the categorizer and hands it to the analyzer along with the compiled assembly of each
 * successful build.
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
    public class TradingSystemCompileStrategy : CompileStrategyBase, ITradingSystemCompileStrategy
    {
        private readonly IAlgorithmAdapter[] _tradingSystems;

        public TradingSystemCompileStrategy(
            AlgoAnalyzer algoAnalyzer, ITradingSystemCategorizer tradingSystemRepository) : base(algoAnalyzer)
        {
            _tradingSystems = tradingSystemRepository.GetObjects(ItemCategory.System).Cast<IAlgorithmAdapter>().ToArray();
        }

        public override IAlgorithmAdapter CreateAdapter(Assembly assembly)
        {
            // Only the first type TypeHelper yields is turned into an adapter; if it yields
            // nothing, null is returned.
            System.Type type = TypeHelper.GetTypes<TradingSystemAttribute>(assembly, typeof(TradingSystem)).FirstOrDefault();

            return type != null ? new TradingSystemAdapter(type, null) : null;
        }

        public override void Analyze(CompilationResults res)
        {
            // Uses the in-memory CompiledAssembly, which the compiler service asks for by setting
            // GenerateInMemory.
            AlgoAnalyzer.AnalyzeTradingSystems(res, res.CompiledAssembly, _tradingSystems);
        }
    }
}
