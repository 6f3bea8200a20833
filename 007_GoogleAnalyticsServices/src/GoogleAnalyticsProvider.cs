/*
 * Turns published analytics events into hits and sends them. Converters are registered per exact
 * runtime type. Start subscribes to the analytics event on a background thread. Each event is then
 * looked up by its concrete type and converted. The session parameters from the configuration are
 * merged in when there are any, and the result is sent without waiting. Missing converters,
 * exceptions during conversion and faulted sends are logged as warnings, not thrown.
 */
namespace GoogleAnalytics.Services
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;    
    using System.Collections.Specialized;
    using System.Threading.Tasks;

    using IxneDor.Interfaces;
    using IxneDor.Logging;

    using GALVENO.UI.Interfaces;

    using GALVENO.UI.Events;

    using GoogleAnalytics.Services.Converters;

    using Prism.Events;

    public class GoogleAnalyticsProvider : IRunnable, IGoogleAnalyticsProvider
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IGoogleAnalyticsClient _googleAnalyticsClient;
        private readonly ILogger _logger;
        private readonly IGoogleAnalyticsConfiguration _googleAnalyticsConfiguration;

        /// <summary>
        /// Keyed by concrete type: lookup uses GetType(), so a converter registered for a base type
        /// does not match its subclasses.
        /// </summary>
        private readonly ConcurrentDictionary<Type, IGoogleAnalyticsConverter> _converters = new ConcurrentDictionary<Type, IGoogleAnalyticsConverter>();

        public GoogleAnalyticsProvider(
            IEventAggregator eventAggregator, 
            IGoogleAnalyticsClient googleAnalyticsClient,
            IGoogleAnalyticsLogger logger,
            IGoogleAnalyticsConfiguration googleAnalyticsConfiguration)
        {
            _eventAggregator = eventAggregator;
            _googleAnalyticsClient = googleAnalyticsClient;
            _logger = logger;
            _googleAnalyticsConfiguration = googleAnalyticsConfiguration;
        }

        public void RegisterConverter(IGoogleAnalyticsConverter converter, params Type[] types)
        {
            foreach (var type in types)
            {
                // Rejects any type that is not an IAnalytics. The exception ends the loop, so
                // types earlier in the same call stay registered.
                if (!typeof(IAnalytics).IsAssignableFrom(type))
                {
                    throw new InvalidOperationException($"Can not register type {type}. It must implement IAnalytics");
                }

                // The first converter registered for a type wins; a later one for the same type is
                // only logged.
                if (!_converters.TryAdd(type, converter))
                {
                    _logger.Warning("Converter for type {0} already added", type);
                }
            }
        }

        public void Start()
        {
            // BackgroundThread runs the handler off the publishing thread, so conversion and
            // sending do not hold up the publisher.
            _eventAggregator.GetEvent<AnalyticsHappenedEvent>().Subscribe(OnAnalyticsHappened, ThreadOption.BackgroundThread);
        }

        public void Stop()
        {
            _eventAggregator.GetEvent<AnalyticsHappenedEvent>().Unsubscribe(OnAnalyticsHappened);
        }

        private void OnAnalyticsHappened(IAnalytics analytics)
        {
            try
            {
                IGoogleAnalyticsConverter converter;

                var type = analytics.GetType();

                // An event whose exact type has no converter is logged and dropped.
                if (!_converters.TryGetValue(type, out converter))
                {
                    _logger.Warning("Google Analytics Converter for type {0} wasn't found", type);
                    return;
                }

                NameValueCollection collection = converter.Convert(analytics);

                // The configuration's Parameters is null before login and after logout, so hits at
                // those times carry only the converter's fields.
                if (_googleAnalyticsConfiguration.Parameters?.Count > 0)
                {
                    // NameValueCollection.Add appends values to a key that is already present,
                    // forming a comma-separated list, rather than replacing the value.
                    collection.Add(_googleAnalyticsConfiguration.Parameters);
                }

                // The send is not awaited. Only a faulted task reaches OnError, and the handler
                // returns before the upload completes.
                _googleAnalyticsClient.SendAnalyticsAsync(collection).ContinueWith(OnError, TaskContinuationOptions.OnlyOnFaulted);
            }
            catch (Exception ex)
            {
                _logger.Warning(ex);
            }            
        }

        /// <summary>
        /// Logs the task's AggregateException, which holds whatever the upload threw.
        /// </summary>
        private void OnError(Task<byte[]> sendTask)
        {
            if (sendTask.Exception != null)
            {
                _logger.Warning(sendTask.Exception);
            }
        }
    }
}
