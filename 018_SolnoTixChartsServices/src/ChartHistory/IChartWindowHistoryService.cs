using System.Collections.Generic;

namespace SolnoTix.Charts.Services.ChartHistory
{
    /// <summary>
    /// Represents a chart window history service.
    /// </summary>
    public interface IChartWindowHistoryService
    {
        /// <summary>
        /// Lists all chart history items.
        /// </summary>
        /// <returns> Items. </returns>
        IEnumerable<ChartHistoryItem> ListAll();

        /// <summary>
        /// Adds or updates the chart history item.
        /// </summary>
        /// <param name="item"> Item to add or update. </param>
        void AddOrUpdate(ChartHistoryItem item);
    }
}
