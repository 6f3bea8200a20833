/*
 * Manages one Lightstreamer connection for the adapter a subclass names, passing the session's
 * user name and session id as credentials and tracking status through Disconnected, Connecting and
 * Connected. Start and Restart(string) mark the streamer Connected as soon as OpenConnection
 * returns; on failure Start throws a ServerException-wrapped error, while Restart(string) returns
 * false. The class is its own connection listener: a server close or selected failures return the
 * status to Disconnected, which raises Closed, and those failures reconnect to the last URL.
 * Reconnect and disconnect actions go out through the Prism event aggregator when one is supplied.
 */
namespace SolnoTix.Services.Streaming.Streamers
{
    using System;
    using IxneDor.Logging;
    using GALVENO.Services;
    using SolnoTix.Services.Interfaces;
    using SolnoTix.Services.Streaming.Events;
    using global::Lightstreamer.DotNet.Client;
    using Prism.Events;

    public abstract class StreamerBase : IConnectionListener
    {
        private const int MaxBandWidth = 999999;
        private StreamerStatus _status;
        private readonly StreamerActionEvent _streamerActionEvent;
        private readonly ILogger _logger;
        /// <summary>
        /// Starts empty and keeps the last URL given to Start or Restart(string); Stop sets it to
        /// null, which makes CanRestart false and makes the parameterless Restart throw
        /// ArgumentNullException from Start.
        /// </summary>
        private string _serverUrl = string.Empty;
        public abstract string AdapterName { get; }
        protected ILsClient Client { get; }
        protected ISession Session { get; }
        protected IEventAggregator EventAggregator { get; }
        public StreamerStatus Status
        {
            get { return _status; }
            // Every assignment of Disconnected raises Closed, even when the status was already
            // Disconnected; this includes the constructor's first assignment, so an OnClosed
            // override runs before the derived constructor body.
            private set
            {
                _status = value;
                if (_status == StreamerStatus.Disconnected)
                {
                    OnClosed();
                }
            }
        }
        /// <summary>
        /// CanRestart also needs a URL from an earlier start that Stop has not cleared.
        /// </summary>
        public bool CanRestart => Status == StreamerStatus.Disconnected && !string.IsNullOrWhiteSpace(_serverUrl);
        public bool CanStart => Status == StreamerStatus.Disconnected;
        public event EventHandler Closed;

        protected StreamerBase(ILsClient client, ILogger logger, IEventAggregator eventAggregator, ISession session)
        {
            Client = client;
            EventAggregator = eventAggregator;
            Session = session;

            // Without an aggregator, reconnect and disconnect actions are simply not published.
            if (eventAggregator != null)
            {
                _streamerActionEvent = eventAggregator.GetEvent<StreamerActionEvent>();
            }
            Status = StreamerStatus.Disconnected;
            _logger = logger;
        }

        public virtual void Start(string serverUrl)
        {
            if (serverUrl == null)
            {
                throw new ArgumentNullException(nameof(serverUrl));
            }
            // A start already in progress is ignored; Connecting is set before opening so that an
            // overlapping Start or Restart(string) returns early.
            if (Status == StreamerStatus.Connecting) return;

            Info("starting");

            Status = StreamerStatus.Connecting;

            _serverUrl = serverUrl;

            var connectionInfo = new ConnectionInfo
            {
                PushServerUrl = serverUrl,
                Adapter = AdapterName,
                User = Session.UserName,
                Password = Session.SessionId,

                // required to activate the max bandwidth control.
                ContentLength = 0,

                Constraints =
                {
                    MaxBandwidth = MaxBandWidth
                }
            };



            try
            {
                // This instance is passed as the listener, so connection callbacks arrive on the
                // IConnectionListener members below.
                Client.OpenConnection(connectionInfo, this);
            }
            catch (Exception e)
            {
                Error("failed to start", e);
                // Resetting to Disconnected before rethrowing makes CanStart true again and raises
                // Closed.
                Status = StreamerStatus.Disconnected;
                throw WrapException(e);
            }
            Status = StreamerStatus.Connected;

            Info("started");
        }

        public virtual void Stop()
        {
            _serverUrl = null;

            CloseConnection();
        }

        public void Restart()
        {
            // Closes first, then reopens with the stored URL; Reconnect is published only if Start
            // returns without throwing.
            CloseConnection();
            Start(_serverUrl);
            OnRestart();
        }

        public bool Restart(string serverUrl)
        {
            if (serverUrl == null)
            {
                throw new ArgumentNullException(nameof(serverUrl));
            }
            if (Status == StreamerStatus.Connecting) return false;

            Info("starting");

            Status = StreamerStatus.Connecting;

            _serverUrl = serverUrl;

            var connectionInfo = new ConnectionInfo
            {
                PushServerUrl = serverUrl,
                Adapter = AdapterName,
                User = Session.UserName,
                Password = Session.SessionId,

                // required to activate the max bandwidth control.
                ContentLength = 0,

                Constraints =
                {
                    MaxBandwidth = MaxBandWidth
                }
            };

            try
            {
                Client.OpenConnection(connectionInfo, this);
            }
            catch (Exception e)
            {
                Error("failed to start", e);
                Status = StreamerStatus.Disconnected;
                // Unlike Start, failure here is reported as false rather than thrown.
                return false;
            }
            Status = StreamerStatus.Connected;

            Info("started");
            return true;
        }

        protected virtual void OnRestart()
        {
            OnAction(StreamerAction.Reconnect);
        }

        private void OnAction(StreamerAction action)
        {
            _streamerActionEvent?.Publish(action);
        }

        protected virtual void OnClosed()
        {
            Closed?.Invoke(this, EventArgs.Empty);
        }

        private void CloseConnection()
        {
            // Nothing happens when already Disconnected, so repeated Stop calls raise Closed at
            // most once.
            if (Status == StreamerStatus.Disconnected) return;

            Info("closing connection");
            // Locking on the shared client serializes concurrent closes; Status changes to
            // Disconnected, raising Closed, before the client is asked to close, and only
            // ClientException is caught.
            lock (Client)
            {
                Status = StreamerStatus.Disconnected;
                try
                {
                    Client.CloseConnection();
                }
                catch (ClientException e)
                {
                    Error("failed close connection", e);
                }
                finally
                {
                    Info("has close connection");
                }
            }
        }

        void IConnectionListener.OnActivityWarning(bool warningOn)
        {
            Warning("OnActivityWarning(warningOn={0})", warningOn);
        }

        void IConnectionListener.OnClose()
        {
            Info("OnClose()");
            // A server-side close raises Closed and publishes a Disconnect action.
            Status = StreamerStatus.Disconnected;
            OnAction(StreamerAction.Disconnect);
        }

        void IConnectionListener.OnConnectionEstablished()
        {
            Info("OnConnectionEstablished()");
        }

        void IConnectionListener.OnDataError(PushServerException e)
        {
            Error("OnDataError()", e);
        }

        void IConnectionListener.OnEnd(int cause)
        {
            Info("OnEnd(cause={0})", cause);
        }

        void IConnectionListener.OnFailure(PushConnException e)
        {
            Error($"OnFailure(PushConnException) [{Status}]", e);

            // Only this message text triggers a reconnect: forcing Disconnected first makes
            // Restart skip CloseConnection and go straight to Start with the last URL.
            if (e.Message.Contains("No data from server"))
            {
                Status = StreamerStatus.Disconnected;
                Restart();
            }
        }

        void IConnectionListener.OnFailure(PushServerException e)
        {
            Error($"OnFailure(PushServerException) [{Status}]", e);

            // Only server error codes 8 and 10 take the same reconnect path; other codes are only
            // logged.
            if (e.ErrorCode == 8 || e.ErrorCode == 10)
            {
                Status = StreamerStatus.Disconnected;
                Restart();
            }
        }

        void IConnectionListener.OnNewBytes(long bytes)
        {
            Debug("OnNewBytes(bytes={0})", bytes);
        }

        void IConnectionListener.OnSessionStarted(bool isPolling)
        {
            Info($"OnSessionStarted(isPolling={isPolling})");
        }

        /// <summary>
        /// Disposing stops the streamer, which also clears the stored URL.
        /// </summary>
        public void Dispose()
        {
            Stop();
        }

        private static ServerException WrapException(Exception exception)
        {
            return new ServerException("LightStreamer", exception);
        }

        private string FormatLogMessage(string text)
        {
            // With AdapterName "A", "starting" is logged as "Streaming [A] starting".
            return "Streaming [" + AdapterName + "] " + text;
        }

        private void Error(string text, Exception exception)
        {
            // Errors are logged with the exception wrapped in the same ServerException that Start
            // throws.
            _logger.Error(FormatLogMessage(text), WrapException(exception));
        }

        protected void Info(string text, params object[] args)
        {
            _logger.Info(FormatLogMessage(text), args);
        }

        protected void Warning(string text, params object[] args)
        {
            _logger.Warning(FormatLogMessage(text), args);
        }

        private void Debug(string text, params object[] args)
        {
            _logger.Debug(FormatLogMessage(text), args);
        }
    }
}
