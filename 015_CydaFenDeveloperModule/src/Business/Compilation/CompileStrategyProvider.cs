/*
 * Routes a code package to one of two injected compile strategies, so the compiler service never
 * needs to branch on the package kind itself.
 */
using System;
using CydaFen.DeveloperModule.Business.Indicators;
using SolnoTix.Algo.Core.Interfaces;

namespace CydaFen.DeveloperModule.Business.Compilation
{
    /// <summary>
    /// Picks a compile strategy by package type; every type other than Indicator is treated
    /// as a trading system.
    /// </summary>
    public class CompileStrategyProvider : ICompileStrategyProvider
    {
        private readonly IIndicatorCompileStrategy _indicatorCompileStrategy;
        private readonly ITradingSystemCompileStrategy _tradingSystemCompileStrategy;

        public CompileStrategyProvider(IIndicatorCompileStrategy indicatorCompileStrategy,
            ITradingSystemCompileStrategy tradingSystemCompileStrategy)
        {
            _indicatorCompileStrategy = indicatorCompileStrategy;
            _tradingSystemCompileStrategy = tradingSystemCompileStrategy;
        }

        public ICompileStrategy GetStrategy(ICodePackage package)
        {
            // The cast gives both branches of the conditional a common type. A package gets the
            // indicator strategy only when Type equals PackageType.Indicator; any other value
            // selects the trading system strategy.
            return package.Type == PackageType.Indicator ? _indicatorCompileStrategy : (ICompileStrategy)_tradingSystemCompileStrategy;
        }
    }
}
