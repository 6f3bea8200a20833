/*
 * Base for a streamer that owns a set of data adapters. At construction it keeps the distinct
 * adapters whose ConnectionAdapter matches this streamer's AdapterName. It then initializes each
 * with the client, a logger made for the adapter's type, the event aggregator and the session.
 * Subscribe and CompleteSubscription drive adapter subscriptions, and Stop unsubscribes them.
 * HasUncompletedSubscription reports enabled adapters still waiting, which the tracker uses to
 * retry.
 */
namespace SolnoTix.Services.Streaming.Streamers
{
    using GALVENO.Services.Logging;
    using SolnoTix.Services.Interfaces;
    using SolnoTix.Services.Streaming.Adapters;
    using Lightstreamer.DotNet.Client;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using global::Prism.Events;


    public abstract class Streamer : StreamerBase, IStreamer
    {
        private readonly Func<Type, INamedLogger> _factoryLogger;

        protected List<DataAdapter> Adapters { get; }
        IEnumerable<DataAdapter> IStreamer.Adapters { get { return Adapters; } }
        public bool HasUncompletedSubscription { get { return Adapters.Any(a => a.IsEnabled && !a.IsSubscribed); } }

        protected Streamer(
            ILsClient client,
            IStreamerLogger streamerLogger,
            IEventAggregator eventAggregator,
            ISession session,
            IEnumerable<DataAdapter> adapters,
            Func<Type, INamedLogger> factoryLogger)
            : base(client, streamerLogger, eventAggregator, session)
        {                                             
            _factoryLogger = factoryLogger;

            // AdapterName is read while the base is still constructing, so a derived class must be
            // able to return it before its own constructor body runs.
            Adapters = new List<DataAdapter>(adapters.Where(e =>  e.ConnectionAdapter == AdapterName).Distinct());
            Adapters.ForEach(Initialize);
        }

        public override void Stop()
        {
            try
            {
                base.Stop();
            }
            finally
            {
                // need to unsubscribe other adapters
                Adapters.ForEach(e => e.Unsubscribe());
            }
        }

        public void Subscribe()
        {
            if (Client == null)
                return;

            // This subscribes every enabled adapter, including ones already subscribed. Without a
            // client, nothing happens.
            SubscribeAdapters(Adapters.Where(e => e.IsEnabled));
        }

        public void CompleteSubscription()
        {
            // Only enabled adapters still missing a subscription are tried, so repeated calls
            // leave subscribed adapters alone.
            SubscribeAdapters(Adapters.Where(a => a.IsEnabled && !a.IsSubscribed));
        }

        protected override void OnRestart()
        {
            Subscribe();
            base.OnRestart();
        }

        private void SubscribeAdapters(IEnumerable<DataAdapter> adapters)
        {
            foreach (var adapter in adapters)
            {
                // A ClientException is caught per adapter, so one failure does not stop the rest.
                // Any other exception leaves the loop and reaches the caller.
                try
                {
                    adapter.Subscribe();
                    if (adapter.IsSubscribed)
                        this.Info("subscribed on '{0}'", adapter.Key);
                    else
                        this.Warning("not subscribed on '{0}'", adapter.Key);
                }
                catch (ClientException ex)
                {
                    this.Warning("failed to SubscribeTable {0} \n {1}", adapter.Key, ex);
                }
            }
        }

        private void Initialize(DataAdapter adapter)
        {
            adapter.Initialize(Client, _factoryLogger(adapter.GetType()), EventAggregator, Session);
        }
    }
}
