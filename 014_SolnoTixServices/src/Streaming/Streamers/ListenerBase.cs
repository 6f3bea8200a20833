/*
 * Gives table listeners a common Lightstreamer callback surface. Lost-update, snapshot-end and
 * unsubscribe notifications are only written to the log, at warning, trace and info level. Each
 * update is logged at debug level and then handed to the derived class's OnUpdate. Derived classes
 * state which fields to request through Schema.
 */
namespace SolnoTix.Services.Streaming.Streamers
{
    using IxneDor.Logging;
    using Lightstreamer.DotNet.Client;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;


    public abstract class ListenerBase : IHandyTableListener
    {
        /// <summary>
        /// This is settable rather than passed in, so it must be assigned before the listener is
        /// subscribed, because every callback here writes to it.
        /// </summary>
        public ILogger Logger { get; set; }
        public abstract IEnumerable<string> Schema { get; }

        [SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", MessageId = "0#")]
        public void OnRawUpdatesLost(int itemPosition, string itemName, int lostUpdates)
        {
            Logger.Warning("OnRawUpdatesLost(itemPosition = {0}, itemName = \"{1}\", lostUpdates = {2})", itemPosition, itemName, lostUpdates);
        }

        [SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", MessageId = "0#")]
        public void OnSnapshotEnd(int itemPosition, string itemName)
        {
            Logger.Trace("OnSnapshotEnd (itemPosition = {0}, itemName = \"{1}\")", itemPosition, itemName);
        }

        [SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", MessageId = "0#")]
        public void OnUnsubscr(int itemPosition, string itemName)
        {
            Logger.Info("OnUnsubscr (itemPosition = {0}, itemName = \"{1}\")", itemPosition, itemName);
        }

        public void OnUnsubscrAll()
        {
            Logger.Info("OnUnsubscrAll");
        }

        /// <summary>
        /// The interface method is explicit, so the library reaches the derived handler only
        /// through this debug-logging step, and the protected OnUpdate stays off the public
        /// surface.
        /// </summary>
        void IHandyTableListener.OnUpdate(int itemPosition, string itemName, IUpdateInfo update)
        {
            Logger.Debug("OnUpdate (itemPosition = {0}, itemName = {1}).", itemPosition, itemName);
            OnUpdate(itemPosition, itemName, update);
        }

        protected abstract void OnUpdate(int itemPosition, string itemName, IUpdateInfo update);
    }
}
