// Stand-in for Prism.Core: Prism.Events.ThreadOption.
namespace Prism.Events
{
    /// <summary>
    /// The thread a subscriber's handler runs on.
    /// </summary>
    public enum ThreadOption
    {
        /// <summary>The publisher's thread, synchronously.</summary>
        PublisherThread,

        /// <summary>The UI thread, through the synchronization context the event holds.</summary>
        UIThread,

        /// <summary>A thread-pool thread.</summary>
        BackgroundThread
    }
}
