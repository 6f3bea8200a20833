// Stand-in for Prism 4: Microsoft.Practices.Prism.Events.ThreadOption.
namespace Microsoft.Practices.Prism.Events
{
    /// <summary>
    /// The thread a subscriber's handler runs on; the values match Prism.Events.ThreadOption.
    /// </summary>
    public enum ThreadOption
    {
        /// <summary>The publisher's thread, synchronously.</summary>
        PublisherThread = global::Prism.Events.ThreadOption.PublisherThread,

        /// <summary>The UI thread.</summary>
        UIThread = global::Prism.Events.ThreadOption.UIThread,

        /// <summary>A thread-pool thread.</summary>
        BackgroundThread = global::Prism.Events.ThreadOption.BackgroundThread
    }
}
