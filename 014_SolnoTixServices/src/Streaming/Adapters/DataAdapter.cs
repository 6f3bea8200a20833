/*
 * Base for streaming adapters over a Lightstreamer client. Each adapter holds a connection adapter
 * name, a Key and a listener. Initialize must run before any table is built or subscribed, because
 * those steps use the client, session, logger and aggregator it stores. Subclasses build a table
 * with CreateTableExtended (explicit items) or CreateTableSimple (one account item) and pass it to
 * a Subscribe overload. The single-table overloads publish SubscriptionAddedEvent carrying the
 * adapter; SubscribeItems does not. Mode and IsSnapshotRequired are virtual and go into every
 * table built here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Helpers;
using IxneDor.Logging;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Streaming.Events;
using SolnoTix.Services.Streaming.Streamers;
using Lightstreamer.DotNet.Client;
using Prism.Events;

namespace SolnoTix.Services.Streaming.Adapters
{
    public abstract class DataAdapter
    {
        private ILsClient _client;
        private readonly ListenerBase _listener;
        private ISession _session;
        private IEventAggregator _eventAggregator;
        public abstract IEnumerable<SubscribedTableKey> SubscribedKeys { get; }
        public abstract void Subscribe();
        public abstract void Unsubscribe();
        protected ILogger Logger { get; private set; }
        /// <summary>
        /// Defaults are RAW mode with no snapshot; the price and trading-account-margin adapters
        /// override them.
        /// </summary>
        protected virtual bool IsSnapshotRequired => false;
        protected virtual string Mode => "RAW";
        public string ConnectionAdapter { get; }
        public string Key { get; }
        public bool IsEnabled { get; set; }
        public bool IsSubscribed { get; protected set; }

        protected DataAdapter(string connectionAdapter, string key, ListenerBase listener)
        {
            ConnectionAdapter = connectionAdapter;
            IsEnabled = true;
            Key = key;
            _listener = listener;
        }

        /// <summary>
        /// The session is not checked here; only CreateTableSimple reads it. The listener gets the
        /// same logger so its output goes to the adapter's log.
        /// </summary>
        internal void Initialize(ILsClient client, ILogger logger, IEventAggregator eventAggregator, ISession session)
        {
            if (client == null) throw new ArgumentNullException(nameof(client));
            if (logger == null) throw new ArgumentNullException(nameof(logger));
            if (eventAggregator == null) throw new ArgumentNullException(nameof(eventAggregator));
            _client = client;
            _eventAggregator = eventAggregator;
            Logger = logger;
            _listener.Logger = Logger;
            _session = session;
        }

        protected ExtendedTableInfo CreateTableExtended(string[] items)
        {
            // The listener's schema becomes the field list, and Key is set as the table's
            // DataAdapter.
            return new ExtendedTableInfo(items, Mode, _listener.Schema.ToArray(), IsSnapshotRequired)
            {
                DataAdapter = Key
            };
        }

        protected SimpleTableInfo CreateTableSimple()
        {
            // The single item is "ID." plus the client account id, so account 123 gives "ID.123";
            // the schema is passed as one space-separated string.
            return new SimpleTableInfo(string.Format("ID.{0}", _session.ClientAccountId), Mode, _listener.Schema.Join(" "), IsSnapshotRequired)
            {
                DataAdapter = Key
            };
        }

        protected void Unsubscribe(SubscribedTableKey tableKey)
        {
            _client.UnsubscribeTable(tableKey);
        }

        protected void Unsubscribe(SubscribedTableKey[] tableKeys)
        {         
            _client.UnsubscribeTables(tableKeys);
        }

        protected SubscribedTableKey Subscribe(ExtendedTableInfo table)
        {
            // The event is published only after SubscribeTable returns; if it throws, nothing is
            // published.
            var response = _client.SubscribeTable(table, _listener, false);
            RaiseSubscriptionAdded();
            return response;
        }

        private void RaiseSubscriptionAdded()
        {
            _eventAggregator.GetEvent<SubscriptionAddedEvent>().Publish(this);
        }

        protected SubscribedTableKey Subscribe(SimpleTableInfo table)
        {
            var response = _client.SubscribeTable(table, _listener, false);
            RaiseSubscriptionAdded();
            return response;
        }

        /// <summary>
        /// Returns the client's keys for the items; no SubscriptionAddedEvent is raised on this
        /// path.
        /// </summary>
        protected SubscribedTableKey[] SubscribeItems(ExtendedTableInfo table)
        {
            return _client.SubscribeItems(table, _listener);
        }
    }
}
