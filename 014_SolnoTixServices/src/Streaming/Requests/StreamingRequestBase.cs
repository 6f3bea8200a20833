/*
 * Base for requests that switch the streaming connection on or off. When IsSubscription is true,
 * Execute starts the streamer against the streaming URL captured at construction and subscribes;
 * otherwise it unsubscribes and stops. After either path it invokes OnResult. If anything throws,
 * the message is logged and the exception goes to HandleError, and OnResult is not invoked.
 */
using System;
using IxneDor.Logging;
using SolnoTix.Services.Server;

namespace SolnoTix.Services.Streaming.Requests
{
    public abstract class StreamingRequestBase : RequestBase
    {
        #region Constants/Fields

        public const string AllGroupName = "ALL";

        private readonly string _serverUrl;
        private readonly IStreamer _streamer;

        #endregion

        #region Properties

        public bool IsSubscription { get; set; }

        /// <summary>
        /// The setter rejects null and the field starts as an empty action, so Execute can always
        /// invoke it.
        /// </summary>
        public Action OnResult
        {
            get { return _onResult; }
            set
            {
                if (value == null)
                {
                    throw (new ArgumentNullException("value"));
                }

                _onResult = value;
            }
        }

        #endregion

        #region Instance Methods

        private Action _onResult = () =>
        {
        };

        #endregion

        #region 'Structors

        protected StreamingRequestBase(IStreamer streamer, ILogger loggerFacade, IServerRegistry serverRegistry)
            : base(loggerFacade)
        {
            if (streamer == null)
            {
                throw (new ArgumentNullException("streamer"));
            }

            _streamer = streamer;
            // Read once here, so this request does not see a later change of the registry's
            // current server.
            _serverUrl = serverRegistry.CurrentServer.StreamingUrl;
        }

        #endregion

        protected override void Execute()
        {
            try
            {
                if (IsSubscription)
                {
                    _streamer.Start(_serverUrl);
                    _streamer.Subscribe();
                }
                else
                {
                    _streamer.Unsubscribe();
                    _streamer.Stop();
                }

                Invoke(OnResult);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
                HandleError(e);
            }
        }
    }
}
