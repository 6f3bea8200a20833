using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using IxneDor.Logging;
using SolnoTix.TerminalModule.Business.Events;
using SolnoTix.TerminalModule.Business.Notifications.Messages;
using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Diagnostics;
using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Settings;
using LightInject;
using Prism.Events;

namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode
{
    /// <summary>
    /// Runs the diagnostics the settings switch on, for at most <see cref="TimeLimit"/>. A switch
    /// names its diagnostics through <see cref="DiagnosticsTypeAttribute"/>: a true flag starts it
    /// with true, a settings object starts it with that object; a settings object without the
    /// attribute is searched for further switches.
    /// </summary>
    public class DiagnosticsService : IDiagnosticsService
    {
        /// <summary>
        /// How long diagnostics run before they stop by themselves (the settings dialog tells the
        /// user 10 minutes).
        /// </summary>
        internal static readonly TimeSpan TimeLimit = TimeSpan.FromMinutes(10);

        private readonly IServiceFactory _factory;
        private readonly IEventAggregator _eventAggregator;
        private readonly ILogger _logger;
        private readonly List<IDiagnostics> _running = new List<IDiagnostics>();
        private readonly object _sync = new object();
        private Timer _timer;

        public DiagnosticsService(IServiceFactory factory, IEventAggregator eventAggregator, ILogger logger)
        {
            _factory = factory;
            _eventAggregator = eventAggregator;
            _logger = logger;
            DiagnosticsSettings = new DiagnosticsSettings();
        }

        public bool IsActive { get; private set; }

        /// <summary>
        /// The settings of the last start; empty settings before the first.
        /// </summary>
        public DiagnosticsSettings DiagnosticsSettings { get; private set; }

        /// <summary>
        /// Stops a running session first, then starts every diagnostics the settings switch on.
        /// </summary>
        public void Start(DiagnosticsSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            lock (_sync)
            {
                StopRunning();
                DiagnosticsSettings = settings;
                StartSwitches(settings);
                IsActive = true;
                _timer = new Timer(OnTimeLimit, null, TimeLimit, Timeout.InfiniteTimeSpan);
            }

            _logger.Info("Diagnostics started: {0} running", _running.Count);
            _eventAggregator.GetEvent<DiagnosticsModeChangedEvent>().Publish(null);
        }

        public void Stop()
        {
            if (StopActive())
            {
                _eventAggregator.GetEvent<DiagnosticsModeChangedEvent>().Publish(null);
            }
        }

        private void OnTimeLimit(object state)
        {
            if (StopActive())
            {
                _eventAggregator.GetEvent<DiagnosticsModeChangedEvent>().Publish(null);
                _eventAggregator.GetEvent<TextNotificationEvent>().Publish(new DiagnosticsExpiredMessage());
            }
        }

        /// <summary>
        /// True when a session was running and is now stopped.
        /// </summary>
        private bool StopActive()
        {
            lock (_sync)
            {
                if (!IsActive)
                {
                    return false;
                }

                StopRunning();
                IsActive = false;
            }

            _logger.Info("Diagnostics stopped");
            return true;
        }

        private void StartSwitches(object settings)
        {
            foreach (var property in settings.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var value = property.GetValue(settings, null);
                if (value == null || false.Equals(value))
                {
                    continue;
                }

                var type = property.GetCustomAttributes(typeof(DiagnosticsTypeAttribute), true).Cast<DiagnosticsTypeAttribute>().FirstOrDefault();
                if (type != null)
                {
                    var diagnostics = (IDiagnostics)_factory.GetInstance(type.Type);
                    // Added before Start, so a diagnostics that fails half way is still stopped.
                    _running.Add(diagnostics);
                    diagnostics.Start(value);
                }
                else if (!(value is bool))
                {
                    StartSwitches(value);
                }
            }
        }

        /// <summary>
        /// Stops in reverse order of start; one failing diagnostics does not keep the others
        /// running.
        /// </summary>
        private void StopRunning()
        {
            _timer?.Dispose();
            _timer = null;

            for (var i = _running.Count - 1; i >= 0; i--)
            {
                try
                {
                    _running[i].Stop();
                }
                catch (Exception ex)
                {
                    _logger.Warning(ex);
                }
            }

            _running.Clear();
        }
    }
}
