/*
 * Captures Lightstreamer client log lines for the adapters chosen in a LightStreamers settings
 * object and writes them to a diagnostics file. Start creates an LSClient file appender, builds
 * its filter, registers it and routes the Lightstreamer client's logging through a logger of the
 * same name; Stop undoes those steps. The filter is rebuilt from scratch whenever an enabled
 * adapter gets a new subscription, using the keys currently subscribed on the selected adapters.
 * LightStreamerClientFilter keeps only read-data lines that mention one of those keys, plus the
 * notification line that follows them.
 */
using IxneDor.Collections;
using IxneDor.Helpers;
using GALVENO.Services.Interfaces;
using GALVENO.Services.Logging;
using SolnoTix.Services.Streaming.Adapters;
using SolnoTix.Services.Streaming.Events;
using SolnoTix.Services.Streaming.Streamers;
using SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Settings;
using log4net.Appender;
using log4net.Core;
using log4net.Filter;
using Lightstreamer.DotNet.Client;
using Lightstreamer.DotNet.Client.Log;
using Prism.Events;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SolnoTix.TerminalModule.Business.Services.DiagnosticsMode.Diagnostics
{
    public class ClientLevelLoggingDiagnostics : DiagnosticsBase
    {
        private readonly ILoggerService _loggerService;
        private readonly IStreamerTracker _streamerTracker;
        private readonly IEventAggregator _eventAggregator;
        private const string LoggerName = "LSClient";
        private FileAppender _appender;
        private LightStreamers _settings;
        /// <summary>
        /// Rebuilt by each UpdateFilters call; holds the adapters whose keys are in the current
        /// filter.
        /// </summary>
        private readonly IList<DataAdapter> _adapters = new List<DataAdapter>();

        public ClientLevelLoggingDiagnostics(IStorageService storageService, ILoggerService loggerService, IStreamerTracker streamerTracker, IEventAggregator eventAggregator) : base(storageService)
        {
            _loggerService = loggerService;
            _streamerTracker = streamerTracker;
            _eventAggregator = eventAggregator;
        }

        public override void Start(object settings)
        {
            base.Start(settings);

            // Anything other than a LightStreamers instance, null included, makes Start return
            // after the base call without an appender or subscription.
            _settings = settings as LightStreamers;
            if (_settings == null)
            {
                return;
            }

            _appender = _loggerService.CreateAppender(LoggerName, LoggerName, GetFilePath("LSClient.txt")) as FileAppender;
            if (_appender == null)
            {
                return;
            }

            UpdateFilters();

            _loggerService.AddAppenders(_appender);
            // The provider is built with the same LSClient name that the filter compares against,
            // so client messages reach this appender.
            global::Lightstreamer.DotNet.Client.LSClient.SetLoggerProvider(new LoggerProvider(LoggerName));

            _eventAggregator.GetEvent<SubscriptionAddedEvent>().Subscribe(OnSubscriptionAdded);
        }

        public override void Stop()
        {
            _eventAggregator.GetEvent<SubscriptionAddedEvent>().Unsubscribe(OnSubscriptionAdded);

            _adapters.Clear();

            global::Lightstreamer.DotNet.Client.LSClient.SetLoggerProvider(null);

            _loggerService.RemoveAppenders(_appender);
            _appender = null;

            base.Stop();
        }

        /// <summary>
        /// The filter is rebuilt when the new subscription is on an enabled adapter, so an adapter
        /// that gets its first keys after the start is picked up as well as a tracked one.
        /// </summary>
        private void OnSubscriptionAdded(DataAdapter adapter)
        {
            if (adapter.IsEnabled)
            {
                UpdateFilters();
            }
        }

        private void UpdateFilters()
        {
            _adapters.Clear();
            _appender.ClearFilters();

            var filter = new LightStreamerClientFilter(LoggerName);
            // Every public property of the settings is read and cast to bool. A true value selects
            // all adapter types listed on that property through LightStreamerAdapter attributes.
            foreach (var setting in _settings.GetType().GetProperties())
            {
                var value = (bool)setting.GetValue(_settings, null);
                if (value)
                {
                    var adapters = setting.GetAttributes<LightStreamerAdapterAttribute>(false).Select(a => a.Adapter);
                    foreach (var adapter in adapters)
                    {
                        // The first tracked adapter of exactly that type is used, and it counts
                        // only if it is enabled and holds at least one non-null key.
                        var dataAdapter = _streamerTracker.Streamers.SelectMany(e => e.Adapters).FirstOrDefault(a => a.GetType() == adapter);
                        if (dataAdapter != null && dataAdapter.IsEnabled && dataAdapter.SubscribedKeys.Any(k => k != null))
                        {
                            _adapters.Add(dataAdapter);
                            // Init adds keys to the same filter, so keys from all selected
                            // adapters accumulate in one list.
                            filter.Init(dataAdapter.SubscribedKeys);
                        }
                    }
                }
            }

            _appender.AddFilter(filter);
            _appender.AddFilter(new DenyAllFilter());
        }

        private class LightStreamerClientFilter : FilterSkeleton
        {
            private readonly string _loggerName;
            /// <summary>
            /// Set when a key's read line is accepted and cleared when a notification line is
            /// accepted, so only the first notification line after an accepted read is kept.
            /// </summary>
            private bool _acceptNotifyingEvent;
            private readonly IList<object> _keys = new List<object>();

            public LightStreamerClientFilter(string loggerName)
            {
                _loggerName = loggerName;
            }

            public override FilterDecision Decide(LoggingEvent loggingEvent)
            {
                if (loggingEvent == null)
                {
                    throw new System.ArgumentNullException(nameof(loggingEvent));
                }

                // Events from any other logger are denied outright.
                if (loggingEvent.LoggerName != _loggerName)
                {
                    return FilterDecision.Deny;
                }

                if (_acceptNotifyingEvent && loggingEvent.MessageObject.ToString().Contains("Notifying event for item"))
                {
                    _acceptNotifyingEvent = false;
                    return FilterDecision.Accept;
                }

                // For a key value K, a message containing "Read data: K" is accepted and arms the
                // notification flag. A later message containing "Notifying event for item" is then
                // accepted once, and every other LSClient message is denied.
                foreach (var key in _keys)
                {
                    if (loggingEvent.MessageObject.ToString().Contains($"Read data: {key}"))
                    {
                        _acceptNotifyingEvent = true;
                        return FilterDecision.Accept;
                    }
                }

                return FilterDecision.Deny;
            }

            public void Init(IEnumerable<SubscribedTableKey> keys)
            {
                // Each key's value is read from its non-public KeyValue property by reflection; a
                // key type without that property contributes null.
                _keys.AddRange(keys.Where(k => k != null)
                    .Select(k => { var field = k.GetType().GetProperty("KeyValue", BindingFlags.Instance | BindingFlags.NonPublic); return field?.GetValue(k, null); }));
            }
        }
    }
}
