/*
 * Selects the compile strategy that applies to a given code package.
 */
using SolnoTix.Algo.Core.Interfaces;

namespace CydaFen.DeveloperModule.Business.Compilation
{
    public interface ICompileStrategyProvider
    {
        ICompileStrategy GetStrategy(ICodePackage package);
    }
}
