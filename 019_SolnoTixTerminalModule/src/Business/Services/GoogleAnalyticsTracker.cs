/*
 * Reports user actions and app-wide timings from the terminal to a Google Analytics facade. Start
 * subscribes handlers to theme, global settings, locale, active view and trading response events
 * and registers as a performance listener. Stop and Dispose undo those same subscriptions. Each
 * handler reads the current value from its registry or service and forwards it as a tracked event,
 * view or trade. The one-click trading flag is cached between calls so that only real changes of
 * that setting are reported.
 */
namespace SolnoTix.TerminalModule.Business.Services
{
    using System;

    using IxneDor.Business.Events;
    using IxneDor.Core;
    using IxneDor.Interfaces;
    using IxneDor.Monads;
    using GALVENO.Services.Localization;
    using GALVENO.UI.Docking;
    using GALVENO.UI.Events;
    using GALVENO.UI.Interfaces;
    using GALVENO.UI.Themes;

    using SolnoTix.Services.Events;
    using SolnoTix.Services.Performance;
    using SolnoTix.Services.Performance.Counters;
    using SolnoTix.Services.Performance.Filters;
    using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;

    using global::GoogleAnalytics.Services;

    using JetBrains.Annotations;

    using Microsoft.Practices.Prism.Events;

    public class GoogleAnalyticsTracker : IRunnable, IPerformanceServiceListener
    {
        /// <summary>
        /// Decides which performance counter updates are forwarded as timings, so Update does not
        /// send every counter to analytics.
        /// </summary>
        private readonly IPerformanceCounterFilter _timingFilter = new GoogleAnalyticsFilter();

        private readonly IEventAggregator _eventAggregator;

        private readonly IGoogleAnalyticsFacade _googleAnalyticsFacade;

        private readonly IThemeRegistry _themeRegistry;

        private readonly IPropertyRegistry _propertyRegistry;

        private readonly ILocalizationRegistry _localizationRegistry;

        private readonly IDockingService _dockingService;

        private readonly IPerformanceService _performanceService;

        /// <summary>
        /// Last known one-click trade setting. It is set in the constructor and compared in
        /// OnGlobalSettingsChanged to skip settings events that leave it unchanged.
        /// </summary>
        private bool _isOneClickTradingMode;

        public GoogleAnalyticsTracker(
            [NotNull] IEventAggregator eventAggregator,
            [NotNull] IGoogleAnalyticsFacade googleAnalyticsFacade,
            [NotNull] IThemeRegistry themeRegistry,
            [NotNull] IPropertyRegistry propertyRegistry,
            [NotNull] ILocalizationRegistry localizationRegistry,
            [NotNull] IDockingService dockingService,
            [NotNull] IPerformanceService performanceService)
        {
            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }

            if (googleAnalyticsFacade == null)
            {
                throw new ArgumentNullException("googleAnalyticsFacade");
            }
            
            if (themeRegistry == null)
            {
                throw new ArgumentNullException("themeRegistry");
            }
            
            if (propertyRegistry == null)
            {
                throw new ArgumentNullException("propertyRegistry");
            }

            if (localizationRegistry == null)
            {
                throw new ArgumentNullException("localizationRegistry");
            }

            if (dockingService == null)
            {
                throw new ArgumentNullException("dockingService");
            }

            if (performanceService == null)
            {
                throw new ArgumentNullException("performanceService");
            }

            _eventAggregator = eventAggregator;
            _googleAnalyticsFacade = googleAnalyticsFacade;
            _themeRegistry = themeRegistry;
            _propertyRegistry = propertyRegistry;
            _localizationRegistry = localizationRegistry;
            _dockingService = dockingService;
            _performanceService = performanceService;
            // Captures the starting value here so the first settings change event is compared
            // against the setting at construction time, not against false.
            _isOneClickTradingMode = _propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode;
        }

        /// <summary>
        /// Called by the performance service once this object is registered in Start. Only counters
        /// the filter enables are sent as timings.
        /// </summary>
        void IPerformanceServiceListener.Update(
            PerformanceCounterType type,
            object category, 
            long timing)
        {
            if (_timingFilter.IsEnabled(type, category))
            {
                // The category must be a boxed value that the cast to EventActions accepts, or an
                // InvalidCastException is thrown.
                _googleAnalyticsFacade.TrackTiming((SolnoTix.Services.Enums.EventActions)category, timing);
            }
        }

        #region Implementation of IDisposable

        /// <summary>
        /// Disposing detaches the same handlers and listener that Start attached.
        /// </summary>
        public void Dispose()
        {
            Stop();
        }

        #endregion

        #region Implementation of IRunnable

        /// <summary>
        /// The handlers are passed as method groups, and Stop unsubscribes those same method
        /// groups.
        /// </summary>
        public void Start()
        {
            _eventAggregator.GetEvent<AfterThemeChangedEvent>().Subscribe(this.OnThemeChanged);
            _eventAggregator.GetEvent<GlobalSettingsChangedEvent>().Subscribe(this.OnGlobalSettingsChanged);
            _eventAggregator.GetEvent<LocalizationChangedEvent>().Subscribe(this.OnLocalizationChanged);
            _eventAggregator.GetEvent<ActiveViewChangedEvent>().Subscribe(this.OnActiveViewChanged);
            _eventAggregator.GetEvent<TradingResponseRecivedEvent>().Subscribe(this.OnTradingResponseRecived);
            _performanceService.AddListener(this);
        }

        public void Stop()
        {
            _eventAggregator.GetEvent<AfterThemeChangedEvent>().Unsubscribe(this.OnThemeChanged);
            _eventAggregator.GetEvent<GlobalSettingsChangedEvent>().Unsubscribe(this.OnGlobalSettingsChanged);
            _eventAggregator.GetEvent<LocalizationChangedEvent>().Unsubscribe(this.OnLocalizationChanged);
            _eventAggregator.GetEvent<ActiveViewChangedEvent>().Unsubscribe(this.OnActiveViewChanged);
            _eventAggregator.GetEvent<TradingResponseRecivedEvent>().Unsubscribe(this.OnTradingResponseRecived);
            _performanceService.RemoveListener(this);
        }

        #endregion
        
        /// <summary>
        /// The event argument is ignored. The new value is read directly from the property
        /// registry.
        /// </summary>
        private void OnGlobalSettingsChanged(EventArgs obj)
        {
            // For example, if the cached value is false and the registry still says false, the
            // event is skipped. If the registry now says true, the cache is updated and one event
            // is tracked.
            if (_isOneClickTradingMode == _propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode)
            {
                return;
            }

            _isOneClickTradingMode = _propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode;

            // No label is sent. Analytics only records that the mode was toggled, not which way.
            _googleAnalyticsFacade.TrackEvent(SolnoTix.Services.Enums.EventActions.OneClickTrading, null);
        }

        private void OnThemeChanged(object obj)
        {
            // Sends the name of the theme that is current once the change has finished, read from
            // the theme registry rather than from the event payload.
            _googleAnalyticsFacade.TrackEvent(SolnoTix.Services.Enums.EventActions.Theme, _themeRegistry.CurrentTheme.ThemeName);
        }

        private void OnLocalizationChanged(EventArgs obj)
        {
            // The language of the current localization provider is sent as text.
            _googleAnalyticsFacade.TrackEvent(
                SolnoTix.Services.Enums.EventActions.Locale, 
                _localizationRegistry.CurrentProvider.Language.ToString());
        }

        private void OnActiveViewChanged(object obj)
        {
            // Looks up the active dockable view model and tracks its view type. The Do call on the
            // lookup result carries out the tracking.
            _dockingService
                .GetActiveModel<DockableViewModel>()
                .Do(e => _googleAnalyticsFacade.TrackView(e.ViewType));
        }

        private void OnTradingResponseRecived(TradingResponseRecivedEventArgs obj)
        {
            _googleAnalyticsFacade.TrackTrading(
                obj.TradingAction, 
                obj.OriginInfo.Return(e => e.ToString(), null));
        }
    }
}
