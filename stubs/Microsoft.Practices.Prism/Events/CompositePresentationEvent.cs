// Stand-in for Prism 4: Microsoft.Practices.Prism.Events.CompositePresentationEvent<TPayload>.
namespace Microsoft.Practices.Prism.Events
{
    using global::Prism.Events;

    /// <summary>
    /// The Prism 4 event with a payload; it is a <see cref="PubSubEvent{TPayload}"/>, so
    /// aggregators of both generations hand it out.
    /// </summary>
    public class CompositePresentationEvent<TPayload> : PubSubEvent<TPayload>
    {
    }
}
