using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Interfaces
{
    /// <summary>
    /// Defines factory to create data series
    /// </summary>
    public interface ISeriesFactory
    {
        /// <summary>
        /// Create indicator data series for owner
        /// </summary>
        /// <param name="owner"></param>
        /// <returns></returns>
        IIndicatorDataSeries CreateIndicatorDataSeries(IAlgorithm owner);

        /// <summary>
        /// Create trigger data series for owner
        /// </summary>
        /// <param name="owner"></param>
        /// <returns></returns>
        ITriggerDataSeries CreateTriggerDataSeries(IAlgorithm owner);

        /// <summary>
        /// Create bar data series
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        IDataSeries CreateBarDataSeries(IAlgorithm owner, DataSeriesType type);

        /// <summary>
        /// Create constant value data series
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        IDataSeries CreateConstantSeries(double value);
    }
}
