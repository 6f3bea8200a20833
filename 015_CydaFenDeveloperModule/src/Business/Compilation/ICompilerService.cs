/*
 * Compiles a code package into an algorithm adapter, or publishes the package.
 */
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace CydaFen.DeveloperModule.Business.Compilation
{
    public interface ICompilerService
    {
        IAlgorithmAdapter Compile(ICodePackage package);
        void Publish(ICodePackage package);
    }
}
