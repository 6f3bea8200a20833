// Stand-in for the Lightstreamer .NET client (Lightstreamer_DotNet_Client): the listener of a subscribed table.
namespace Lightstreamer.DotNet.Client
{
    /// <summary>
    /// Told about the updates and the end of a table subscription.
    /// </summary>
    public interface IHandyTableListener
    {
        /// <summary>
        /// An item was updated.
        /// </summary>
        void OnUpdate(int itemPos, string itemName, IUpdateInfo update);

        /// <summary>
        /// Updates of an item were lost.
        /// </summary>
        void OnRawUpdatesLost(int itemPos, string itemName, int lostUpdates);

        /// <summary>
        /// The snapshot of an item has been sent.
        /// </summary>
        void OnSnapshotEnd(int itemPos, string itemName);

        /// <summary>
        /// An item was unsubscribed.
        /// </summary>
        void OnUnsubscr(int itemPos, string itemName);

        /// <summary>
        /// The whole table was unsubscribed.
        /// </summary>
        void OnUnsubscrAll();
    }
}
