namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// The Y ruler's own event aggregator, which keeps its mouse events apart from the chart's.
    /// </summary>
    public interface IYRulerEventAggregator : Prism.Events.IEventAggregator
    {
    }
}
