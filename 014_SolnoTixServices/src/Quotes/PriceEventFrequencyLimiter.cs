/*
 * Throttles price updates so that subscribers get at most one snapshot per timer interval instead
 * of one event per price. Each incoming price is only written to the price storage. On every timer
 * tick a snapshot of the storage is published through the dispatcher. The interval comes from the
 * PriceUpdateFrequency setting; it is read at construction and again whenever global settings
 * change. A new publish is queued only once the previous dispatcher operation is no longer
 * pending, so a busy dispatcher does not pile up work.
 */
using System;
using System.Windows.Threading;
using IxneDor.Business.Events;
using IxneDor.Interfaces;
using IxneDor.Logging;
using GALVENO.Services;
using GALVENO.Services.Execution;
using SolnoTix.Enums;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Streaming.Events;
using Prism.Events;

namespace SolnoTix.Services.Quotes
{
    public class PriceEventFrequencyLimiter : TimerRunnableBase
    {
        private readonly ICommonPropertyRegistry _propertyRegistry;
        private readonly IPriceStorage _priceStorage;
        private readonly IDispatcher _dispatcher;
        /// <summary>
        /// Last publish queued on the dispatcher, null until the first tick; OnTimerElapsed reads
        /// its status to decide whether to queue another.
        /// </summary>
        private DispatcherOperation _lastOperation;
        private readonly PricesSnapshotChangedEvent _pricesSnapshotChangedEvent;

        public PriceEventFrequencyLimiter(IEventAggregator eventAggregator, ILogger logger, ICommonPropertyRegistry propertyRegistry, IPriceStorage priceStorage, IDispatcher dispatcher)
            : base(logger, FrequencyToMilliseconds(propertyRegistry.GetProperies<ICommonPropertyViewModel>().PriceUpdateFrequency))
        {
            if (eventAggregator == null)
            {
                throw new ArgumentNullException(nameof(eventAggregator));
            }
            if (propertyRegistry == null)
            {
                throw new ArgumentNullException(nameof(propertyRegistry));
            }
            if (priceStorage == null)
            {
                throw new ArgumentNullException(nameof(priceStorage));
            }

            _propertyRegistry = propertyRegistry;
            _priceStorage = priceStorage;
            _dispatcher = dispatcher;
            // The snapshot event is resolved once here and reused for every publish.
            _pricesSnapshotChangedEvent = eventAggregator.GetEvent<PricesSnapshotChangedEvent>();
            eventAggregator
                .GetEvent<GlobalSettingsChangedEvent>()
                .Subscribe(OnGlobalSettingsChangedEvent);
            eventAggregator.GetEvent<PriceChangedEvent>().Subscribe(OnPriceChanged);
        }

        private void OnGlobalSettingsChangedEvent(EventArgs obj)
        {
            SetUpdatePriceFrequency();
        }

        protected void OnPriceChanged(PriceDTO price)
        {
            // Nothing is published per price; the timer publishes the accumulated state.
            _priceStorage.SetPrice(price);
        }

        protected override void OnTimerElapsed()
        {
            // For example, with 50 ms ticks and a dispatcher busy for 120 ms, the ticks that fall
            // inside that time are skipped rather than queued, because the earlier operation is
            // still Pending.
            if (_lastOperation == null || _lastOperation.Status != DispatcherOperationStatus.Pending)
            {
                _lastOperation = _dispatcher.BeginInvoke(PublishPriceChanges);
            }
        }

        /// <summary>
        /// Converts the setting to a timer period in milliseconds.
        /// </summary>
        private static int FrequencyToMilliseconds(PriceUpdateFrequency frequency)
        {
            switch (frequency)
            {
                case PriceUpdateFrequency.RealTime:
                    return 50;
                case PriceUpdateFrequency.OneTenthSecond:
                    return 100;
                case PriceUpdateFrequency.OneFifthSecond:
                    return 200;
                case PriceUpdateFrequency.OneThirdSecond:
                    // A third of a second is truncated to 333 ms.
                    return 333;
                case PriceUpdateFrequency.HalfSecond:
                    return 500;
                case PriceUpdateFrequency.OneSecond:
                    return 1000;
                case PriceUpdateFrequency.OneAndAHalfSecond:
                    return 1500;
                case PriceUpdateFrequency.TwoSeconds:
                    return 2000;
                case PriceUpdateFrequency.ThreeSeconds:
                    return 3000;
                case PriceUpdateFrequency.FourSeconds:
                    return 4000;
                case PriceUpdateFrequency.FiveSeconds:
                    return 5000;
                default:
                    // Any value not listed falls back to 500 ms, the same as HalfSecond.
                    return 500;
            }
        }

        private void SetUpdatePriceFrequency()
        {
            // Despite its name, this holds the period in milliseconds from
            // FrequencyToMilliseconds.
            int framesPerSecond = FrequencyToMilliseconds(_propertyRegistry.GetProperies<ICommonPropertyViewModel>().PriceUpdateFrequency);
            // When the period is unchanged, settings changes that do not affect it leave the timer
            // alone.
            if (Interval == framesPerSecond)
            {
                return;
            }

            Interval = framesPerSecond;
            ActivateTimer();
        }

        private void PublishPriceChanges()
        {
            var snapshot = _priceStorage.GetPrices();

            // A null snapshot is skipped, so nothing is published for that tick.
            if (snapshot != null)
            {
                _pricesSnapshotChangedEvent.Publish(snapshot);
            }
        }
    }
}
