using System;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;

namespace SolnoTix.Charts.ChartObjects
{
    /// <summary>
    ///     Represents chart object algorithm container
    /// </summary>
    /// <typeparam name="T">Algorithm adapter type</typeparam>
    public interface IAlgorithmAwareObject<T> : IChartObject where T : class, IAlgorithmAdapter
    {
        /// <summary>
        ///     Represents API algorithm adapter
        /// </summary>
        T Adapter { get; set; }

        /// <summary>
        ///     Represents unique algorithm template id
        /// </summary>
        Guid AlgorithmId { get; set; }
    }
}
