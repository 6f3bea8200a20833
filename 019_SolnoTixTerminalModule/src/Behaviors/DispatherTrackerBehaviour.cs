/*
 * Records dispatcher diagnostics for each user session into a CSV file under a directory taken
 * from app settings. When the setting is empty, or the base directory cannot be created, the
 * behaviour never subscribes and stays inert. A login builds a per-user subdirectory and starts
 * diagnostics. A logout names a time-stamped file in that subdirectory and stops them. All
 * exceptions are logged rather than rethrown.
 */
using System;
using System.Configuration;
using System.Globalization;
using GALVENO.Services;
using SolnoTix.Services;
using SolnoTix.Services.Events;
using SolnoTix.Services.SessionManagement;
using Microsoft.Practices.Prism.Events;
using IxneDor.Interfaces;
using IxneDor.Logging;
using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Diagnostics;
using SolnoTix.TerminalModule.Business.Services.SessionManagement;

namespace SolnoTix.TerminalModule.Behaviors
{
    public class DispatherTrackerBehaviour : IBehavior
    {
        #region Constants

        private const string DispatcheroOerationTrackingBasePath = "DispatcherOperationTrackingBasePath";

        #endregion

        #region Fields

        private readonly ISessionManager _sessionManager;
        private readonly ILogger _logger;
        private readonly IFileSystem _fileSystem;
        private readonly DispatcherDiagnostics _dispatcherDiagnostics; 
        /// <summary>
        /// Stays fixed, so every login builds its per-user path from the configured root and not
        /// from the previous user's folder.
        /// </summary>
        private readonly string _basePath;

        /// <summary>
        /// Starts as the base path and holds the per-user folder after login. If a logout arrives
        /// with no prior login, the file goes directly under the base path.
        /// </summary>
        private string _trackingPath;

        #endregion

        public DispatherTrackerBehaviour(
            IEventAggregator eventAggregator,
            ISessionManager sessionManager,
            ILogger logger,
            IFileSystem fileSystem,
            DispatcherDiagnostics dispatcherDiagnostics)
        {
            _sessionManager = sessionManager;
            _logger = logger;
            _fileSystem = fileSystem;
            _dispatcherDiagnostics = dispatcherDiagnostics;

            _trackingPath = ConfigurationManager.AppSettings[DispatcheroOerationTrackingBasePath];
            _basePath = _trackingPath;

            if (string.IsNullOrEmpty(_trackingPath))
            {
                return;
            }

            // Subscription follows directory creation in the same try block, so a failure to
            // create the directory also leaves the event unhandled.
            try
            {
                fileSystem.Directory.CreateDirectory(_trackingPath);
                eventAggregator.GetEvent<SessionStatusChangedEvent>().Subscribe(OnSessionStatusChangedEvent);
            }
            catch (Exception exc)
            {
                _logger.Error(exc.ToString());
            }
        }

        #region Private Methods

        private void OnSessionStatusChangedEvent(SessionStatusChangedEventArgs args)
        {
            try
            {
                switch (args.NewStatus)
                {
                    case SessionStatus.LoggedIn:
                        _trackingPath = String.Format(CultureInfo.InvariantCulture, "{0}{1}\\", _basePath, _sessionManager.LogonUserName);
                        _fileSystem.Directory.CreateDirectory(_trackingPath);
                        _dispatcherDiagnostics.Start();

                        break;
                    case SessionStatus.LoggedOut:
                        // The file name is the local time to the minute, so two logouts within the
                        // same minute produce the same path. Path is assigned before Stop is
                        // called.
                        _dispatcherDiagnostics.Path = String.Format(CultureInfo.InvariantCulture, "{0}{1}.csv", _trackingPath, DateTime.Now.ToString("yyyy-MM-dd___HH-mm"));
                        _dispatcherDiagnostics.Stop();

                        break;
                }
            }
            catch (Exception exc)
            {
                // Errors from directory creation or diagnostics are only logged, so session status
                // handling continues for other subscribers.
                _logger.Error(exc.ToString());
            }
        }

        #endregion
    }
}
