/*
 * Interface over Lightstreamer client calls for connection, subscription, request batching and
 * logging. The subscribe calls return table keys, and those keys are the handles later passed to
 * UnsubscribeTable or UnsubscribeTables.
 */
using Lightstreamer.DotNet.Client;
using Lightstreamer.DotNet.Client.Log;

namespace SolnoTix.Services.Streaming.Streamers
{
    public interface ILsClient
    {
        void OpenConnection(ConnectionInfo info, IConnectionListener listener);
        void CloseConnection();
        SubscribedTableKey SubscribeTable(ExtendedTableInfo table, IHandyTableListener listener, bool commandLogic);
        SubscribedTableKey SubscribeTable(SimpleTableInfo table, IHandyTableListener listener, bool commandLogic);
        SubscribedTableKey[] SubscribeItems(ExtendedTableInfo table, IHandyTableListener listener);
        void UnsubscribeTable(SubscribedTableKey tableKey);
        void UnsubscribeTables(SubscribedTableKey[] tableKeys);
        void BatchRequests(int batchSize);
        void SetLoggerProvider(ILoggerProvider provider);
    }
}
