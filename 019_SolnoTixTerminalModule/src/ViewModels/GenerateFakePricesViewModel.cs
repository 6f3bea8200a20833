using System;
using System.Linq.Expressions;
using IxneDor.Helpers;
using GALVENO.Services.Time;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Services.Interfaces;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels
{
    /// <summary>
    /// Represents the view model for generating fake prices dialog View.
    /// </summary>
    public class GenerateFakePricesViewModel : DialogViewModel
    {
        /// <summary>
        /// Default value for frequency interval.
        /// </summary>
        internal const int DefaultFrequency = 1000;

        /// <summary>
        /// Default value for parts.
        /// </summary>
        internal const int DefaultParts = 1;

        /// <summary>
        /// Default value for interval in days.
        /// </summary>
        internal const int DefaultIntervalDays = 0;

        /// <summary>
        /// Default value for interval in hours.
        /// </summary>
        internal const int DefaultIntervalHours = 0;

        /// <summary>
        /// Default value for interval in minutes.
        /// </summary>
        internal const int DefaultIntervalMinutes = 1;

        /// <summary>
        /// Interval for updating the remaining time.
        /// </summary>
        private static readonly TimeSpan UpdateRemainingTimeInterval = new TimeSpan(0, 0, 0, 5);

        /// <summary>
        /// Fake price provider.
        /// </summary>
        private readonly IFakePriceProvider _priceProvider;

        /// <summary>
        /// The event aggregator.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// The time service.
        /// </summary>
        private readonly ITimeService _timeService;

        /// <summary>
        /// The last elapsed time.
        /// </summary>
        private TimeSpan _lastElapsed;

        /// <summary>
        /// The start time.
        /// </summary>
        private DateTime _startTime;

        /// <summary>
        /// Gets or sets updates intervall days.
        /// </summary>
        public int IntervalDays { get; set; }

        /// <summary>
        /// Gets or sets updates intervall hours.
        /// </summary>
        public int IntervalHours { get; set; }

        /// <summary>
        /// Gets or sets updates intervall minutes.
        /// </summary>
        public int IntervalMinutes { get; set; }

        /// <summary>
        /// Gets or sets updates intervall.
        /// </summary>
        public int Frequency { get; set; }

        /// <summary>
        /// Gets or sets the number of parts.
        /// </summary>
        public int Parts { get; set; }

        /// <summary>
        /// Gets the count of active market subscriptions.
        /// </summary>
        public int Subscriptions { get; private set; }

        /// <summary>
        /// Remaining time for process completition
        /// </summary>
        internal static readonly string RemainingTimePropertyName = PropertyName.For<GenerateFakePricesViewModel>(e => e.RemainingTime);

        /// <summary>
        /// Gets the remaining time for activity completition
        /// </summary>
        public string RemainingTime { get; private set; }

        /// <summary>
        /// ElapsedTime property name
        /// </summary>
        internal static readonly string ElapsedTimePropertyName = PropertyName.For<GenerateFakePricesViewModel>(e => e.ElapsedTime);

        /// <summary>
        /// Gets the elapsed time of the activity
        /// </summary>
        public string ElapsedTime { get; private set; }

        /// <summary>
        /// IsBusy property name
        /// </summary>
        internal static readonly string IsBusyPropertyName = PropertyName.For<GenerateFakePricesViewModel>(e => e.IsBusy);

        /// <summary>
        /// Gets the value indicating whether the process is busy.
        /// </summary>
        public bool IsBusy { get; private set; }
        
        /// <summary>
        /// Gets the title of the request.
        /// </summary>
        public override string Title
        {
            get { return "Generate fake prices"; }
        }

        /// <summary>
        /// Gets or sets the start command.
        /// </summary>
        /// <value>The start command.</value>
        public IDelegateCommand StartCommand { get; private set; }

        /// <summary>
        /// Gets or sets the stop command.
        /// </summary>
        /// <value>The stop command.</value>
        public IDelegateCommand StopCommand { get; private set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="GenerateFakePricesViewModel" /> class
        /// </summary>
        /// <param name="priceProvider">Fake price provider.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="timeService">The time service.</param>
        public GenerateFakePricesViewModel(IFakePriceProvider priceProvider, IEventAggregator eventAggregator, ITimeService timeService)
        {
            // Non-modal and single-instance, so the dialog can stay open while generation runs and
            // only one copy drives the shared price provider.
            IsModal = false;
            IsSingleInstance = true;
            _priceProvider = priceProvider;
            _eventAggregator = eventAggregator;
            _timeService = timeService;
            _startTime = _timeService.Now - _priceProvider.ElapsedTime;
            StartCommand = new DelegateCommandEx(OnStartCommand, CanStartCommand);
            StopCommand = new DelegateCommandEx(OnStopCommand, CanStopCommand);
            // A positive total time means the provider has already been started, so the fields
            // show its current settings instead of the defaults when the dialog is reopened.
            Frequency = _priceProvider.TotalTime.TotalMilliseconds > 0 ? _priceProvider.Frequency : DefaultFrequency;
            Parts = _priceProvider.TotalTime.TotalMilliseconds > 0 ? _priceProvider.SubscriptionGroups : DefaultParts;
            // Only days, hours and minutes are shown; seconds and milliseconds of the provider's
            // total time are dropped from the fields.
            IntervalDays = _priceProvider.TotalTime.TotalMilliseconds > 0 ? _priceProvider.TotalTime.Days : DefaultIntervalDays;
            IntervalHours = _priceProvider.TotalTime.TotalMilliseconds > 0 ? _priceProvider.TotalTime.Hours : DefaultIntervalHours;
            IntervalMinutes = _priceProvider.TotalTime.TotalMilliseconds > 0 ? _priceProvider.TotalTime.Minutes : DefaultIntervalMinutes;
            Subscriptions = _priceProvider.Subscriptions;
            // Set elapse and remaining time to initial values.
            UpdateElapsedTime(true);
            // This also sets IsBusy from the provider, so a reopened dialog during a running
            // generation starts busy with Stop enabled.
            UpdateRemainingTime();
            // Subscribe to the local time changed event.
            eventAggregator.GetEvent<LocalTimeChangedEvent>().Subscribe(OnLocalTimeChanged, ThreadOption.UIThread);
        }

        /// <summary>
        /// Closes this instance.
        /// </summary>
        /// <remarks>
        /// This method is called to synchronously close the view model.
        /// </remarks>
        public override void OnClose()
        {
            // Unsubscribe.
            _eventAggregator.GetEvent<LocalTimeChangedEvent>().Unsubscribe(OnLocalTimeChanged);

            base.OnClose();
        }

        /// <summary>
        /// Called when the local time has changed.
        /// </summary>
        /// <param name="obj">The local time changed object.</param>
        private void OnLocalTimeChanged(DateTime obj)
        {
            // Local time ticks arrive on the UI thread continuously; nothing is refreshed while
            // generation is not running.
            if (!IsBusy)
            {
                return;
            }
            
            // Throttles refreshes to one per five seconds of provider elapsed time, but lets an
            // update through as soon as the provider stops so IsBusy and the commands flip back.
            if (_priceProvider.ElapsedTime - _lastElapsed < UpdateRemainingTimeInterval && _priceProvider.IsActive)
            {
                return;
            }

            UpdateElapsedTime();
            UpdateRemainingTime();
        }

        /// <summary>
        /// Executed when stop command is invoked.
        /// </summary>
        private void OnStopCommand()
        {
            // Stopping first means UpdateRemainingTime reads IsActive as false, clears IsBusy and
            // shows a zero remaining time.
            _priceProvider.StopGeneration();
            UpdateElapsedTime();
            UpdateRemainingTime();
        }

        /// <summary>
        /// Executed when start command is invoked.
        /// </summary>
        private void OnStartCommand()
        {
            // Resetting the throttle baseline before starting so the first tick is measured from
            // zero.
            _lastElapsed = new TimeSpan(0);
            _startTime = _timeService.Now;
            // Seconds are always passed as zero; an all-zero interval is handed to the provider as
            // is.
            _priceProvider.StartGeneration(new TimeSpan(IntervalDays, IntervalHours, IntervalMinutes, 0), Frequency, Parts);
            // UpdateElapsedTime runs before UpdateRemainingTime, so it still sees the old IsBusy;
            // the reset flag forces zero regardless.
            UpdateElapsedTime(true);
            UpdateRemainingTime();
        }

        /// <summary>
        /// Determines whether stop command can be executed.
        /// </summary>
        /// <returns> True if stop command can be executed; otherwise false. </returns>
        private bool CanStopCommand()
        {
            return IsBusy;
        }

        /// <summary>
        /// Determines whether start command can be executed.
        /// </summary>
        /// <returns> True if start command can be executed; otherwise false. </returns>
        private bool CanStartCommand()
        {
            return !IsBusy;
        }

        /// <summary>
        /// Updates <see cref="ElapsedTime"/>.
        /// </summary>
        /// <param name="reset"> If true, <see cref="ElapsedTime"/> is reset. </param>
        private void UpdateElapsedTime(bool reset = false)
        {
            if (reset)
            {
                ElapsedTime = FormatTimeSpan(new TimeSpan(0));
            }
            else if (IsBusy)
            {
                // Elapsed time is wall-clock time since start from the time service, not the
                // provider's own ElapsedTime used for remaining time.
                ElapsedTime = FormatTimeSpan(_timeService.Now - _startTime);
            }

            OnPropertyChanged(ElapsedTimePropertyName);
        }

        /// <summary>
        /// Updates <see cref="RemainingTime"/>.
        /// </summary>
        private void UpdateRemainingTime()
        {
            // IsBusy is only ever refreshed here, so every path that changes provider state must
            // call this method afterwards.
            IsBusy = _priceProvider.IsActive;
            OnPropertyChanged(IsBusyPropertyName);
            _lastElapsed = _priceProvider.ElapsedTime;
            // Example: total 0.00:10:00 with 0.00:03:00 elapsed shows 0.07:00; when idle it shows
            // zero rather than a stale value.
            RemainingTime = FormatTimeSpan(IsBusy ? _priceProvider.TotalTime - _lastElapsed : new TimeSpan(0));
            OnPropertyChanged(RemainingTimePropertyName);
            // Command availability depends on IsBusy, so both commands are re-queried after it
            // changes.
            StartCommand.RaiseCanExecuteChanged();
            StopCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Formats the time span for view.
        /// </summary>
        /// <param name="time"> The time span. </param>
        /// <returns> Formatted string. </returns>
        private static string FormatTimeSpan(TimeSpan time)
        {
            // Day count has no padding; for example 1 day 2 h 3 min 4 s formats as "1.02:03:04".
            return time.ToString("d\\.hh\\:mm\\:ss");
        }
    }
}
