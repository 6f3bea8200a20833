/*
 * Base for the indicator and trading system compile strategies. It holds the shared AlgoAnalyzer
 * and forwards removal of a user algorithm by id to it, while each subclass supplies adapter
 * creation and result analysis.
 */
using System;
using System.Reflection;
using CydaFen.DeveloperModule.Business.Indicators;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.CodeRepository;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace CydaFen.DeveloperModule.Business.Compilation
{
    public abstract class CompileStrategyBase : ICompileStrategy
    {
        protected AlgoAnalyzer AlgoAnalyzer { get; }

        protected CompileStrategyBase(AlgoAnalyzer algoAnalyzer)
        {
            this.AlgoAnalyzer = algoAnalyzer;
        }

        public abstract IAlgorithmAdapter CreateAdapter(Assembly assembly);

        public void RemoveUserAlgorithm(Guid id)
        {
            AlgoAnalyzer.RemoveUserAlgorithm(id);
        }

        public abstract void Analyze(CompilationResults res);
    }
}
