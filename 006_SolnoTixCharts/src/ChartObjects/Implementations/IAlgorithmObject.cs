/*
 * Adds full and short display names to the algorithm-aware chart object contract.
 */
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Implementations
{
    public interface IAlgorithmObject<T> : IAlgorithmAwareObject<T> where T : class, IAlgorithmAdapter
    {
        string FullName { get; }

        string ShortName { get; }
    }
}
