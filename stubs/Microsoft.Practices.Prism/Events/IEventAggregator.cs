// Stand-in for Prism 4: Microsoft.Practices.Prism.Events.IEventAggregator.
namespace Microsoft.Practices.Prism.Events
{
    /// <summary>
    /// The Prism 4 name of the event aggregator. It is the Prism.Events aggregator, so both
    /// generations get the same event objects from one instance.
    /// </summary>
    public interface IEventAggregator : global::Prism.Events.IEventAggregator
    {
    }
}
