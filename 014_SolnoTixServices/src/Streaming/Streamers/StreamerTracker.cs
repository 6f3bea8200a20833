/*
 * Keeps the streamers for the current session running on a background runner. Session, account and
 * server events decide the active set. Each Process pass does one of two things. It restarts all
 * active streamers, or it starts those that can start and then completes pending subscriptions.
 * After restarts and starts, it announces whether the STREAMINGALL streamer is connected. A server
 * change stops the set, rebuilds it and restarts it at the new streaming URL.
 */
namespace SolnoTix.Services.Streaming.Streamers
{
    using IxneDor.Collections;
    using IxneDor.Logging;
    using GALVENO.Services.Execution;
    using SolnoTix.Services.Events;
    using SolnoTix.Services.Interfaces;
    using SolnoTix.Services.Server;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using global::Prism.Events;
    using SessionStatus = SolnoTix.Services.SessionManagement.SessionStatus;


    public class StreamerTracker : ThreadRunnableBase, IStreamerTracker
    {
        private readonly ISession _session;
        private readonly IEnumerable<IStreamer> _streamers;
        private readonly ILogger _logger;
        private readonly IServerRegistry _serverRegistry;
        private readonly StreamerRestartedEvent _streamerRestartedEvent;
        private readonly IEventAggregator _eventAggregator;
        private string _streamUrl;
        /// <summary>
        /// The active subset of registered streamers. It is null before login, after logout begins
        /// and briefly during a server change, and a null set makes Process skip its pass.
        /// </summary>
        private IEnumerable<IStreamer> _activeStreamers;

        internal const string PellaLixStreamerAdapterName = "STREAMINGALL";
        internal const string DmaStreamerAdapterName = "FIXDMA";

        protected override int SleepInterval { get { return 1000; } }
        IEnumerable<IStreamer> IStreamerTracker.Streamers { get { return _activeStreamers; } }

        private IEnumerable<IStreamer> ConnectedStreamers { get { return _activeStreamers.Where(e => e.Status == StreamerStatus.Connected); } }
        private bool HasDma { get { return _session?.IsDmaClient ?? false; } }

        public StreamerTracker(ILsClient client, ISession session, IEnumerable<IStreamer> streamers, IEventAggregator eventAggregator, ILogger logger, IServerRegistry serverRegistry, IThreadService threadService) : base(nameof(StreamerTracker), threadService)
        {
            _logger = logger;
            _session = session;
            _serverRegistry = serverRegistry;
            // Distinct is deferred, so duplicates are filtered again each time the registered
            // streamers are enumerated.
            _streamers = streamers.Distinct();
            _eventAggregator = eventAggregator;
            _streamUrl = _serverRegistry.CurrentServer.StreamingUrl;
            _streamerRestartedEvent = eventAggregator.GetEvent<StreamerRestartedEvent>();
            // Routes the Lightstreamer client library's own logging to the LightStreamer category.
            client.SetLoggerProvider(new LoggerProvider("LightStreamer"));
        }

        public void StopStreamers()
        {
            // All stops run inside one guarded call. If a Stop throws, the error is logged and the
            // streamers after it in the set are not stopped.
            Invoke(() => _activeStreamers.Foreach(e => e.Stop()), _logger);
        }

        public void StartStreamers()
        {
            InitializeStreamers();
            Invoke(() => _activeStreamers.Foreach(StartStreamer), _logger);
        }

        public override void Start()
        {
            // Handlers run on background threads, so they can change the active set while Process
            // is running.
            _eventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChanged, ThreadOption.BackgroundThread);
            _eventAggregator.GetEvent<TradingAccountChangingEvent>().Subscribe(OnTradingAccountChanging, ThreadOption.BackgroundThread);
            _eventAggregator.GetEvent<ClientAccountChangedEvent>().Subscribe(OnClientAccountChanging, ThreadOption.BackgroundThread);
            _eventAggregator.GetEvent<ServerChangedEvent>().Subscribe(OnServerChanged, ThreadOption.BackgroundThread);
            base.Start();
        }

        private void OnServerChanged(ServerInfo serverInfo)
        {
            _streamUrl = serverInfo.StreamingUrl;

            // Without an active set, the new URL is only remembered for the next start.
            if (_activeStreamers == null)
                return;

            StopStreamers();
            // Clearing the set before rebuilding keeps Process from acting on the stopped
            // streamers.
            _activeStreamers = null;
            RestartStreamers();
        }

        public override void Stop()
        {
            _eventAggregator.GetEvent<SessionStatusChangedEvent>().Unsubscribe(OnSessionStatusChanged);
            _eventAggregator.GetEvent<TradingAccountChangingEvent>().Unsubscribe(OnTradingAccountChanging);
            _eventAggregator.GetEvent<ClientAccountChangedEvent>().Unsubscribe(OnClientAccountChanging);
            _eventAggregator.GetEvent<ServerChangedEvent>().Unsubscribe(OnServerChanged);
            base.Stop();
        }

        protected override void Process()
        {
            // The field is read once into a local, so a handler setting it to null mid-pass does
            // not affect this pass.
            var activeStreamers = _activeStreamers;
            if (IsStopping || activeStreamers == null || _session.Status == SessionStatus.LoggedOut || _session.Status == SessionStatus.LogoutInProgress)
                return;

            bool loggedIn = _session.Status == SessionStatus.LoggedIn;
            // Restart takes priority only when logged in and every active streamer can restart.
            // All on an empty set is true, so an empty set still reports a successful restart.
            if (loggedIn && activeStreamers.All(e => e.CanRestart))
            {
                var success = Invoke(() => activeStreamers.Foreach(RestartStreamer));
                NotifyStreamerStatusChanged(success, "restarted");
                return;
            }


            // Otherwise, only the streamers that report CanStart are started, each at the current
            // URL and then subscribed.
            var streamersToStart = activeStreamers.Where(e => e.CanStart).ToArray();
            if (streamersToStart.Any())
            {
                var success = Invoke(() => streamersToStart.Foreach(StartStreamer));
                NotifyStreamerStatusChanged(success, "started");
            }

            // The query is lazy, so status is checked again when CompleteSubscription runs. Every
            // connected streamer is asked, and each one subscribes only its enabled adapters that
            // still lack a subscription.
            var connectedStreamers = activeStreamers.Where(e => e.Status == StreamerStatus.Connected);
            if (connectedStreamers.Any(e => e.HasUncompletedSubscription))
                Invoke(() => connectedStreamers.Foreach(e => e.CompleteSubscription()));
        }

        protected override void Dispose(bool disposing)
        {
            _streamers.ForEach(e => e.Dispose());
            base.Dispose(true);
        }

        private void OnSessionStatusChanged(SessionStatusChangedEventArgs status)
        {
            if (status.NewStatus == SessionStatus.LogoutInProgress && _activeStreamers != null)
            {
                StopStreamers();
                _activeStreamers = null;
                return;
            }

            // Building the set at login start lets the next Process pass start the streamers.
            if (status.NewStatus == SessionStatus.LoginInProgress && _activeStreamers == null)
                InitializeStreamers();
        }

        private void OnClientAccountChanging(EventArgs args)
        {
            InitializeStreamers();
        }

        private void OnTradingAccountChanging(TradingAccountChangingEventArgs args)
        {
            // Account changes only rebuild the set, which rechecks DMA eligibility. Running
            // streamers are not stopped here.
            InitializeStreamers();
        }

        private void InitializeStreamers()
        {
            // Keeps the FIXDMA streamer only for DMA sessions and puts the STREAMINGALL streamer
            // first, while the others keep their order. For example, with FIXDMA, STREAMINGALL and
            // X registered and a non-DMA session, the result is STREAMINGALL then X. ToArray fixes
            // the set until the next rebuild.
            _activeStreamers = _streamers.Where(e => e.AdapterName != DmaStreamerAdapterName || HasDma).OrderByDescending(e => e.AdapterName == PellaLixStreamerAdapterName).ToArray();
        }

        private void StartStreamer(IStreamer streamer)
        {
            streamer.Start(_streamUrl);
            streamer.Subscribe();
        }

        private void RestartStreamer(IStreamer streamer)
        {
            streamer.Restart();
        }

        private void RestartStreamers()
        {
            InitializeStreamers();
            Invoke(() => _activeStreamers.Foreach(RestartStream), _logger);
        }

        private void RestartStream(IStreamer streamer)
        {
            if (streamer.Restart(_streamUrl))
            {
                streamer.Subscribe();
                return;
            }
            // When restart at the current URL fails, the URL is reset to the live or practice
            // server's, matching the current server. The new URL is kept for later streamers in
            // this loop and for later starts.
            _streamUrl = _serverRegistry.CurrentServer.IsLive ? _serverRegistry.GetLiveServer().StreamingUrl : _serverRegistry.GetPracticeServer().StreamingUrl;
            streamer.Start(_streamUrl);
            streamer.Subscribe();
        }

        private void NotifyStreamerStatusChanged(bool operationSucceed, string operation)
        {
            var streamerName = GetType().Name;
            if (operationSucceed)
                _logger.Info($"Streamer '{streamerName}' was {operation}");
            // The event is published even when the operation failed. It reports connected only
            // when a STREAMINGALL streamer is active and its status is Connected.
            StreamerStatus status = _activeStreamers?.FirstOrDefault(e => e.AdapterName == PellaLixStreamerAdapterName)?.Status ?? default(StreamerStatus);
            _streamerRestartedEvent.Publish(new StreamerRestartedEventArgs(streamerName, status == StreamerStatus.Connected));
        }

        /// <summary>
        /// Runs an action and reports whether it completed without throwing. An exception is logged
        /// only when a logger is given.
        /// </summary>
        private static bool Invoke(Action action, ILogger logger = null)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                logger?.Error(e);
                return false;
            }
            return true;
        }
    }
}
