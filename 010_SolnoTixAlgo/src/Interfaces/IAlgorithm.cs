using System.Collections.Generic;

namespace SolnoTix.Algo.Interfaces
{
    /// <summary>
    /// SetUp runs once before Initialize, and Calculate is called afterwards once for each index.
    /// </summary>
    public interface IAlgorithm
    {
        /// <summary>
        /// Setup the algorithm using the given utilities and factories.
        /// This method will be called only once to set up the algorithm.
        /// </summary>
        void SetUp(IAllUtility allUtility, IAlgorithmFactory indicatorFactory, ISeriesFactory seriesFactory);

        /// <summary>
        /// Initialize the algorithm.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Calculates the algorithm for the given index.
        /// </summary>
        void Calculate(int index);

        /// <summary>
        /// Get the child indicators that have been declared by the current indicator
        /// </summary>
        IEnumerable<IAlgorithm> ChildIndicators { get; }
    }
}
