namespace GoogleAnalytics.Services
{
    using System;
    using System.Collections.Specialized;

    using IxneDor.Interfaces;
    using IxneDor.Logging;
    using GALVENO.Services;
    using GALVENO.UI.Events;

    using SolnoTix.Services.Analytics;
    using SolnoTix.Services.Events;
    using SolnoTix.Services.Interfaces;
    using SolnoTix.Services.SessionManagement;

    using Prism.Events;

    using System.Windows;

    /// <summary>
    /// Holds the per-session hit parameters; they exist only between a LoggedIn and a LoggedOut
    /// status change and are null otherwise.
    /// </summary>
    public class GoogleAnalyticsConfiguration : IGoogleAnalyticsConfiguration, IRunnable
    {
        #region Constants

        /// <summary>
        /// V	Version	Protocol version. See Protocol Version	Required	1	None
        /// </summary>
        internal const string ProtocolVersion = "1";

        /// <summary>
        /// t	Hit Type	The type of hit. Must be one of 'pageview', 'screenview', 'event', 'transaction', 'item', 'social', 'exception', 'timing'.	Required	event	None
        /// </summary>
        internal const string HitType = "event";

        /// <summary>
        /// ev Event Value	Specifies the event value. Values must be non-negative.	Optional	0	None
        /// </summary>
        internal const string EventValue = "0";

        /// <summary>
        /// dh	Document Host Name	Specifies the hostname from which content was hosted.	Optional	None	[^ ]+
        /// </summary>
        internal const string DocumentHostName = "https://www.fenvarex.com";
        #endregion Constants

        #region Fields

        private readonly ISession _session;
        private readonly IEventAggregator _eventAggregator;
        private readonly IBrandedApplication _application;
        private readonly ISecurityService _securityService;

        #endregion Fields

        public GoogleAnalyticsConfiguration(ISession session, IEventAggregator eventAggregator, IBrandedApplication application, ISecurityService securityService)
        {
            _session = session;
            _eventAggregator = eventAggregator;
            _application = application;
            _securityService = securityService;
        }

        /// <summary>
        /// Null before the first login and after logout; readers treat null or empty as nothing to
        /// add.
        /// </summary>
        public NameValueCollection Parameters { get; private set; }

        /// <summary>
        /// Parameters stay null until Start subscribes and a login status arrives.
        /// </summary>
        public void Start()
        {
            _eventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChanged);
        }

        public void Stop()
        {
            _eventAggregator.GetEvent<SessionStatusChangedEvent>().Unsubscribe(OnSessionStatusChanged);
        }

        private void OnSessionStatusChanged(SessionStatusChangedEventArgs args)
        {
            // Builds the parameters before publishing the logon analytics, so that logon hit
            // already carries the account identifiers.
            if (args.NewStatus == SessionStatus.LoggedIn)
            {
                //https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters#cid
                //Unique identifier for a particular user, device, or browser instance.For browser implementations, this is generally stored as an HTTP cookie.
                //For mobile implementations, this is generally stored as a device token.

                //This value should have at least 36^20 possible values(e.g.The value chosen could be a longer string or randomly generated UUIDv4).
                //Be sure each unique user you measure is assigned a single, distinct client ID for the lifetime of their relationship with your product.
                var uid = _session.LogonClientAccount.LegalPartyUniqueReference;
                // Derived from the account email hash, so the same account always gets the same
                // client id across sessions and machines.
                var cid = GenerateClientId();

                {
                    //Parameter	Notes
                    //v Protocol Version	Make sure the value is equal to 1.
                    //tid Tracking ID / Web Property ID	The tracking ID / web property ID. The format is UA-XXXX-Y. All collected data is associated by this ID.
                    //cid Client ID	This anonymously identifies a particular user, device, or browser instance.
                    //t Hit type Specify the type of hit for this request.
                    //ev Event Value Specifies the event value. Values must be non-negative.
                    //https://developers.google.com/analytics/devguides/collection/protocol/v1/parameters#cid
                    Parameters = new NameValueCollection()
                    {
                        { "v", ProtocolVersion },
                        { "tid", _application.Configuration.GoogleAnalyticsTrackingId },
                        { "cid", cid },
                        { "uid", uid },
                        { "t", HitType },
                        { "ev", EventValue },
                        { "dh", DocumentHostName },
                        {"cd1", uid},
                        {"cd2", cid}
                    };
                }

                // Published after Parameters is assigned; reversing these steps would send the
                // logon hit without uid, cid and the custom dimensions.
                _eventAggregator.GetEvent<AnalyticsHappenedEvent>().Publish(new LogOnAnalytics(_session.LogonClientAccount));
            }

            if (args.NewStatus == SessionStatus.LoggedOut)
            {
                // Clearing here stops account identifiers from being attached to hits sent after
                // logout.
                Parameters = null;
            }
        }

        /// <summary>
        /// Relies on ComputeHashMd5 returning exactly 16 bytes, since the Guid byte-array
        /// constructor throws for any other length; a null email fails here before any hit is
        /// built.
        /// </summary>
        private string GenerateClientId()
        {
            return new Guid(_securityService.ComputeHashMd5(_session.LogonClientAccount.PersonalEmailAddress)).ToString();
        }
    }
}
