/*
 * Drives a set of streaming adapters over one Lightstreamer client held by the base class.
 * Subscribe initializes every adapter on its first run, then subscribes each enabled one.
 * Unsubscribe releases the table keys held by the enabled adapters in a single client call.
 * Restart stops, starts again against the stored server URL, resubscribes and reports a reconnect
 * action.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using IxneDor.Collections;
using SolnoTix.Services.Streaming.Adapters;
using SolnoTix.TerminalModule.Business.Events;

using Lightstreamer.DotNet.Client;

using Microsoft.Practices.Prism.Events;

namespace SolnoTix.Services.Streaming.Streamers
{
    public class MultyStreamer : StreamerBase, IMultyStreamer
    {
        #region Properties

        IEnumerable<StreamerAdapter> IMultyStreamer.Adapters
        {
            get { return Adapters; }
        }

        protected List<StreamerAdapter> Adapters { get; private set; }

        #endregion

        #region Constants/Fields

        private readonly Func<Type, GALVENO.Services.Logging.INamedLogger> _factoryLogger;
        private bool _isInitalized;

        #endregion

        #region 'Structors

        public MultyStreamer(ILsClient client, IMultyStreamerLogger multyStreamerLogger,
            IEventAggregator eventAggregator, ISessionManager sessionManager,
            IEnumerable<StreamerAdapter> adapters, Func<Type, GALVENO.Services.Logging.INamedLogger> factoryLogger)
            : base(client, multyStreamerLogger, eventAggregator, sessionManager)
        {
            _factoryLogger = factoryLogger;
            // Adapters that are equal to one another are kept only once, so no adapter is
            // initialized or subscribed twice.
            Adapters = new List<StreamerAdapter>(adapters.Distinct());
            client.SetLoggerProvider(new LoggerProvider("LightStreamer"));
        }

        #endregion

        public void Subscribe()
        {
            if (Client == null)
            {
                return;
            }

            // The flag is set only after every adapter has initialized, so if one throws, the next
            // call initializes them all again.
            if (!_isInitalized)
            {
                Adapters.ForEach(Initialize);
                _isInitalized = true;
            }

            foreach (StreamerAdapter adapter in Adapters.Where(e => e.IsEnabled))
            {
                // A ClientException is logged as a warning and the loop goes on with the next
                // adapter; any other exception leaves the loop.
                try
                {
                    adapter.Subscribe();
                    Info("Streaming subscribed on '{0}'", adapter.Key);
                }
                catch (ClientException exception)
                {
                    Warning("Fail to SubscribeTable {0} \n {1} ", adapter.Key, exception);
                }
            }
        }

        public void Unsubscribe()
        {
            // Null keys are skipped; if none remain, the method returns before touching the
            // client.
            SubscribedTableKey[] subscribedTableKeys = Adapters.Where(e => e.IsEnabled).SelectMany(e => e.SubscribedKeys).Where(e => e != null).ToArray();

            if (subscribedTableKeys.IsEmpty())
            {
                return;
            }

            Client.UnsubscribeTables(subscribedTableKeys);

            // Keys are cleared on every adapter, enabled or not, after the single unsubscribe
            // call.
            Adapters.ForEach(e =>
            {
                e.ClearSubscribedKeys();
            });
        }

        public void Restart()
        {
            Stop();
            Start(ServerUrl);
            Subscribe();
            OnAction(StreamerAction.Reconect);
        }

        protected void Initialize(StreamerAdapter adapter)
        {
            adapter.Initialize(Client, _factoryLogger(adapter.GetType()), EventAggregator);
        }
    }
}
