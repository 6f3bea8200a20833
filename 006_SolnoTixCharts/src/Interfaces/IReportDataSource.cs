using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// 
    /// </summary>
    public interface IReportDataSource
    {
        /// <summary>
        /// Gets the adapters.
        /// </summary>
        /// <value>
        /// The adapters.
        /// </value>
        IAlgorithmAdapter[] Adapters { get; }

        /// <summary>
        /// Gets the bars.
        /// </summary>
        /// <value>
        /// The bars.
        /// </value>
        IDataBar[] Bars { get; }
    }
}
