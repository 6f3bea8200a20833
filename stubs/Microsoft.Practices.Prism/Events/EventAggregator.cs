// Stand-in for Prism 4: Microsoft.Practices.Prism.Events.EventAggregator.
namespace Microsoft.Practices.Prism.Events
{
    /// <summary>
    /// The Prism 4 event aggregator: the Prism.Events one under both interfaces.
    /// </summary>
    public class EventAggregator : global::Prism.Events.EventAggregator, IEventAggregator
    {
    }
}
