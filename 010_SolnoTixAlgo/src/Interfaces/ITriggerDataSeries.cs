using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using System.Collections.Generic;

namespace SolnoTix.Algo.Interfaces
{
    /// <summary>
    /// Holds one boolean signal per bar. It can be enumerated as items or read by index.
    /// </summary>
    public interface ITriggerDataSeries : IEnumerable<SeriesItem<bool>>
    {
        /// <summary>
        /// Trigger value at the specified index
        /// </summary>
        bool this[int index] { get; set; }

        /// <summary>
        /// Count of items
        /// </summary>
        int Count { get; }
    }
}
