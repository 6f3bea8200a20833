using Prism.Events;

namespace SolnoTix.Charts.Services.ChartHistory
{
    /// <summary>
    /// Represents a event of the chart window history has been updated.
    /// </summary>
    public class ChartWindowHistoryChangedEvent : PubSubEvent<ChartHistoryItem[]>
    {
    }
}
