/*
 * Wraps one Lightstreamer LSClient behind ILsClient. Connection, subscription, unsubscription and
 * batching calls are forwarded unchanged, and the library's table keys are returned as they come.
 * Each wrapper creates and owns its own LSClient, so every instance manages a separate connection.
 */
namespace SolnoTix.Services.Streaming.Streamers
{
    using Lightstreamer.DotNet.Client;
    using Lightstreamer.DotNet.Client.Log;


    public class LsClient : ILsClient
    {
        private readonly LSClient _client = new LSClient();
        public void OpenConnection(ConnectionInfo info, IConnectionListener listener)
        {
            _client.OpenConnection(info, listener);
        }

        public void CloseConnection()
        {
            _client.CloseConnection();
        }

        public SubscribedTableKey SubscribeTable(ExtendedTableInfo table, IHandyTableListener listener, bool commandLogic)
        {
            return _client.SubscribeTable(table, listener, commandLogic);
        }

        public SubscribedTableKey SubscribeTable(SimpleTableInfo table, IHandyTableListener listener, bool commandLogic)
        {
            return _client.SubscribeTable(table, listener, commandLogic);
        }

        public SubscribedTableKey[] SubscribeItems(ExtendedTableInfo table, IHandyTableListener listener)
        {
            return _client.SubscribeItems(table, listener);
        }

        public void UnsubscribeTable(SubscribedTableKey tableKey)
        {
            _client.UnsubscribeTable(tableKey);
        }

        public void UnsubscribeTables(SubscribedTableKey[] tableKeys)
        {
            _client.UnsubscribeTables(tableKeys);
        }

        public void BatchRequests(int batchSize)
        {
            _client.BatchRequests(batchSize);
        }

        /// <summary>
        /// This goes through a static LSClient method, so the provider is not tied to this
        /// wrapper's connection. It applies to the library as a whole, including other LsClient
        /// instances.
        /// </summary>
        public void SetLoggerProvider(ILoggerProvider provider)
        {
            LSClient.SetLoggerProvider(provider);
        }
    }
}
