/*
 * Contract for turning compilation parameters into compilation results in one call.
 */
using SolnoTix.Charts.Services.CodeRepository;

namespace SolnoTix.Algo.Core
{
    public interface ICompiler
    {
        CompilationResults Compile(CompilationParameters parameters);
    }
}
