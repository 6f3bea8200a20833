/*
 * Streamer bound to the STREAMINGALL adapter name, built on the shared Streamer base. On
 * server-settings changes it switches between two margin adapters so that at most one is enabled:
 * the client-account one when the server does not report multiple accounts, and the
 * trading-account one when it does.
 */
namespace SolnoTix.Services.Streaming.Streamers
{
    using IxneDor.Collections;
    using IxneDor.Monads;
    using GALVENO.Services.Logging;
    using SolnoTix.Services.Events;
    using SolnoTix.Services.Interfaces;
    using SolnoTix.Services.Streaming.Adapters;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using global::Prism.Events;


    public class PellaLixStreamer : Streamer
    {
        public const string ClientAccountMarginSubscriptionKey = "CLIENTACCOUNTMARGIN";
        public const string TradingAccountMarginSubscriptionKey = "TRADINGACCOUNTMARGIN";

        public override string AdapterName { get { return StreamerTracker.PellaLixStreamerAdapterName; } }

        public PellaLixStreamer(
            ILsClient client,
            IStreamerLogger streamerLogger, 
            IEventAggregator eventAggregator,
            ISession session,
            IEnumerable<DataAdapter> adapters,
            Func<Type, INamedLogger> factoryLogger) 
            : base(client, streamerLogger, eventAggregator, session, adapters, factoryLogger)
        {
            eventAggregator.GetEvent<ServerSettingsChangedEvent>().Subscribe(OnServerSettingsChanged);
        }

        /// <summary>
        /// The event argument is ignored, and the current session settings are read instead. With
        /// no session or no settings, both adapters keep their previous state.
        /// </summary>
        private void OnServerSettingsChanged(SolnoTix.Services.Settings.IServerSettings settings)
        {
            if (Session?.ServerSettings == null)
                return;

            // Setting IsEnabled does not subscribe by itself. A newly enabled, unsubscribed
            // adapter makes HasUncompletedSubscription true and is subscribed later by
            // CompleteSubscription.
            Adapters.FirstOrDefault(e=> e.Key == ClientAccountMarginSubscriptionKey)
                .Do(e => e.IsEnabled = !Session.ServerSettings.MultipleAccounts);

            Adapters.FirstOrDefault(e => e.Key == TradingAccountMarginSubscriptionKey)
                .Do(e => e.IsEnabled = Session.ServerSettings.MultipleAccounts);

        }
    }
}
