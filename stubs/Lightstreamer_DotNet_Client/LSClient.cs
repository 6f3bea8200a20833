// Stand-in for the Lightstreamer .NET client (Lightstreamer_DotNet_Client): the client object.
// The push server is the broker's and can't be reached from here, so opening a connection fails as
// an unreachable server makes it fail; the subscriptions made are kept and their keys handed back.
namespace Lightstreamer.DotNet.Client
{
    using System.Collections.Generic;
    using System.Linq;
    using Lightstreamer.DotNet.Client.Log;

    /// <summary>
    /// One connection to a push server and the tables subscribed on it.
    /// </summary>
    public class LSClient
    {
        private static ILoggerProvider loggerProvider;

        private readonly object sync = new object();

        private readonly Dictionary<int, Subscription> subscriptions = new Dictionary<int, Subscription>();

        private int lastKey;

        /// <summary>
        /// Sets where every client writes its log; null stops the logging.
        /// </summary>
        public static void SetLoggerProvider(ILoggerProvider provider)
        {
            loggerProvider = provider;
        }

        /// <summary>
        /// Opens the connection. The server can't be reached, so this throws PushConnException.
        /// </summary>
        public void OpenConnection(ConnectionInfo info, IConnectionListener listener)
        {
            var message = $"Unable to connect to {info.PushServerUrl}: push server not reachable";
            Logger?.Warn(message);
            throw new PushConnException(message);
        }

        /// <summary>
        /// Closes the connection; the subscriptions end with it.
        /// </summary>
        public void CloseConnection()
        {
            Subscription[] ended;
            lock (this.sync)
            {
                ended = this.subscriptions.Values.ToArray();
                this.subscriptions.Clear();
            }

            foreach (var subscription in ended)
            {
                subscription.End();
            }
        }

        /// <summary>
        /// Subscribes a table given by items and fields.
        /// </summary>
        public SubscribedTableKey SubscribeTable(ExtendedTableInfo table, IHandyTableListener listener, bool commandLogic)
        {
            return this.Add(table.Items, listener);
        }

        /// <summary>
        /// Subscribes a table given by group and schema.
        /// </summary>
        public SubscribedTableKey SubscribeTable(SimpleTableInfo table, IHandyTableListener listener, bool commandLogic)
        {
            return this.Add(new[] { table.Group }, listener);
        }

        /// <summary>
        /// Subscribes each item of the table as a table of its own; one key per item, in item order.
        /// </summary>
        public SubscribedTableKey[] SubscribeItems(ExtendedTableInfo table, IHandyTableListener listener)
        {
            return table.Items.Select(item => this.Add(new[] { item }, listener)).ToArray();
        }

        /// <summary>
        /// Ends a table subscription.
        /// </summary>
        public void UnsubscribeTable(SubscribedTableKey tableKey)
        {
            this.UnsubscribeTables(new[] { tableKey });
        }

        /// <summary>
        /// Ends several table subscriptions.
        /// </summary>
        public void UnsubscribeTables(SubscribedTableKey[] tableKeys)
        {
            var ended = new List<Subscription>();
            lock (this.sync)
            {
                foreach (var key in tableKeys.Where(k => k != null))
                {
                    if (this.subscriptions.TryGetValue(key.Value, out var subscription))
                    {
                        this.subscriptions.Remove(key.Value);
                        ended.Add(subscription);
                    }
                }
            }

            ended.ForEach(s => s.End());
        }

        /// <summary>
        /// Groups the next requests into batches of the given size. No request goes to a server
        /// here, so there is nothing to group.
        /// </summary>
        public void BatchRequests(int batchSize)
        {
        }

        private static ILogger Logger => loggerProvider?.GetLogger("com.lightstreamer.ls_client.actions");

        private SubscribedTableKey Add(string[] items, IHandyTableListener listener)
        {
            lock (this.sync)
            {
                var key = new SubscribedTableKey(++this.lastKey);
                this.subscriptions.Add(key.Value, new Subscription(items, listener));
                Logger?.Debug($"Subscribed table {key.Value}: {string.Join(" ", items)}");
                return key;
            }
        }

        private class Subscription
        {
            private readonly string[] items;

            private readonly IHandyTableListener listener;

            public Subscription(string[] items, IHandyTableListener listener)
            {
                this.items = items;
                this.listener = listener;
            }

            public void End()
            {
                for (var i = 0; i < this.items.Length; i++)
                {
                    this.listener.OnUnsubscr(i + 1, this.items[i]);
                }

                this.listener.OnUnsubscrAll();
            }
        }
    }
}
