/*
 * Records dispatcher diagnostics for each logged-in user when the config file names a base folder.
 * The constructor reads that folder, creates it and subscribes to session status changes; a null
 * or empty setting returns before subscribing, and a failure while setting up clears the path so
 * the behavior turns inactive. On log-in a subfolder for the user is created and diagnostics
 * start. On log-out the diagnostics are given a time-stamped CSV path in that subfolder and
 * stopped. The user folder set at log-in is the shared state that the log-out step builds on.
 */
using System;
using System.Globalization;
using IxneDor.Logging;
using GALVENO.Services;
using GALVENO.Services.Core;
using GALVENO.Services.Time;
using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Diagnostics;
using SolnoTix.Services;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.SessionManagement;
using Prism.Events;

namespace SolnoTix.TerminalModule.Behaviors
{
    public class DispatcherTrackerBehavior : IBehavior
    {
        /// <summary>
        /// Key looked up in the config file by the constructor; its value is the base folder under
        /// which each user's tracking folder is created.
        /// </summary>
        internal const string DispatcherOperationTrackingBasePath = "DispatcherOperationTrackingBasePath";

        private readonly ISession _sessionManager;
        private readonly ILogger _logger;
        private readonly IxneDor.Interfaces.IFileSystem _fileSystem;
        private readonly IDispatcherDiagnostics _dispatcherDiagnostics;
        private readonly ITimeService _timeService;
        /// <summary>
        /// Null means inactive: either nothing was configured or creating the folder or subscribing
        /// threw.
        /// </summary>
        private string _trackingPath;
        /// <summary>
        /// Set on every log-in and read on log-out to build the file path; it stays null until the
        /// first log-in.
        /// </summary>
        private string _userTrackingPath;
        
        public bool IsActive
        {
            // The event handler checks this first, so clearing the tracking path is enough to turn
            // the behavior off.
            get { return _trackingPath != null; }
        }

        public DispatcherTrackerBehavior(IEventAggregator eventAggregator, ISession sessionManager, ILogger logger, IxneDor.Interfaces.IFileSystem fileSystem,
            IDispatcherDiagnostics dispatcherDiagnostics, IConfigFile configFile, ITimeService timeService)
        {
            _sessionManager = sessionManager;
            _logger = logger;
            _fileSystem = fileSystem;
            _dispatcherDiagnostics = dispatcherDiagnostics;
            _timeService = timeService;

            _trackingPath = configFile[DispatcherOperationTrackingBasePath];

            if (String.IsNullOrEmpty(_trackingPath))
            {
                return;
            }

            try
            {
                // The folder is created before subscribing, so if creation throws, the handler is
                // never registered and the catch clears the path.
                fileSystem.Directory.CreateDirectory(_trackingPath);
                eventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChangedEvent);
            }
            catch (Exception e)
            {
                _trackingPath = null;
                _logger.Error(e);
            }
        }


        private void OnSessionStatusChangedEvent(SessionStatusChangedEventArgs args)
        {
            if (!IsActive)
            {
                return;
            }

            try
            {
                // Only log-in and log-out are handled; every other status falls through without
                // effect.
                switch (args.NewStatus)
                {
                    case SessionStatus.LoggedIn:
                    {
                        // The path is expected to end in a separator; the user name is appended as
                        // a subfolder of it, afresh for each session.
                        _userTrackingPath = string.Format(CultureInfo.InvariantCulture, "{0}{1}\\", _trackingPath, _sessionManager.LogOnUserName);
                        _fileSystem.Directory.CreateDirectory(_userTrackingPath);
                        // Start runs only after the user folder exists; if CreateDirectory throws,
                        // the error is logged and diagnostics are not started.
                        _dispatcherDiagnostics.Start(null);
                        break;
                    }
                    case SessionStatus.LoggedOut:
                    {
                        // The path must be set before Stop. The format gives year-month-day, three
                        // underscores, then a 24-hour hour-minute, so two log-outs within the same
                        // minute produce the same file name.
                        _dispatcherDiagnostics.Path = string.Format(CultureInfo.InvariantCulture, "{0}{1}.csv", _userTrackingPath,
                            _timeService.Now.ToString("yyyy-MM-dd___HH-mm"));
                        _dispatcherDiagnostics.Stop();
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and not rethrown, so a failure here never reaches the
                // event publisher.
                _logger.Error(e);
            }
        }
    }
}
