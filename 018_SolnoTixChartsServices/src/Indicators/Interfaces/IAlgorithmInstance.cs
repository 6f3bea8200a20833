/*
 * Gives access to the algorithm an adapter wraps.
 */
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Charts.Services.Indicators.Interfaces
{
    public interface IAlgorithmInstance
    {
        IAlgorithm Algorithm { get; }
    }
}
