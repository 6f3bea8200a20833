/*
 * Reports user activity and selected performance timings to an analytics facade. Start subscribes
 * handlers for theme, global settings, language, active view, trading response and server settings
 * events. It then replays the hits the performance service already holds and registers as a
 * listener. Stop undoes both the subscriptions and the listener, and Dispose calls Stop. Timings
 * first pass GoogleAnalyticsFilter. While the session has no server settings they are buffered in
 * _timingCache under a lock. When server settings arrive, the buffer is sent if analytics is
 * enabled, then cleared in every case.
 */
using System;
using System.Collections.Generic;

using IxneDor.Business.Events;
using IxneDor.Collections;
using IxneDor.Enums;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using IxneDor.Monads;
using GALVENO.Services.Localization;
using GALVENO.UI.Events;
using GALVENO.UI.Interfaces;
using GALVENO.UI.Themes;
using GALVENO.UI.ViewModels.Panels;

using SolnoTix.Services.Enums;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Performance.Counters;
using SolnoTix.Services.Performance.Filters;
using SolnoTix.Services.Settings;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;

using GoogleAnalytics.Services;

using Prism.Events;

namespace SolnoTix.TerminalModule.Business.Services.GoogleAnalytics
{
    public class GoogleAnalyticsTracker : IRunnable, IPerformanceServiceListener
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly IGoogleAnalyticsFacade _googleAnalyticsFacade;
        private readonly IThemeRegistry _themeRegistry;
        private readonly IPropertyRegistry _propertyRegistry;
        private readonly ILocalizationRegistry _localizationRegistry;
        private readonly IDockingService _dockingService;
        private readonly IPerformanceService _performanceService;
        private readonly ISession _session;
        /// <summary>
        /// A fixed filter built here, not injected, so the timing whitelist cannot be swapped per
        /// instance.
        /// </summary>
        private readonly IPerformanceCounterFilter _timingFilter = new GoogleAnalyticsFilter();
        /// <summary>
        /// Items are stored as (category, type, timing), the order TrackTiming takes. This differs
        /// from SendTiming's (type, category, timing) parameter order.
        /// </summary>
        private readonly List<Tuple<object, PerformanceCounterType, long>> _timingCache = new List<Tuple<object, PerformanceCounterType, long>>();

        /// <summary>
        /// Last one-click mode seen. It is seeded in the constructor, so only a real change to the
        /// setting is reported.
        /// </summary>
        private bool _isOneClickTradingMode;

        /// <summary>
        /// Every dependency is checked and a null throws ArgumentNullException. The registry's
        /// global settings are read here, so they must already be available when the tracker is
        /// constructed.
        /// </summary>
        public GoogleAnalyticsTracker(IEventAggregator eventAggregator, IGoogleAnalyticsFacade googleAnalyticsFacade, IThemeRegistry themeRegistry, IPropertyRegistry propertyRegistry, ILocalizationRegistry localizationRegistry, IDockingService dockingService, IPerformanceService performanceService, ISession session)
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
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }
            _eventAggregator = eventAggregator;
            _googleAnalyticsFacade = googleAnalyticsFacade;
            _themeRegistry = themeRegistry;
            _propertyRegistry = propertyRegistry;
            _localizationRegistry = localizationRegistry;
            _dockingService = dockingService;
            _performanceService = performanceService;
            _session = session;

            _isOneClickTradingMode = _propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode;
        }

        #region IPerformanceServiceListener

        /// <summary>
        /// Called by the performance service for each new hit once AddListener has run in Start.
        /// </summary>
        void IPerformanceServiceListener.Update(PerformanceCounterType type, object category, long timing)
        {
            SendTiming(type, category, timing);
        }

        #endregion

        #region Dispose

        public void Dispose()
        {
            Stop();
        }

        #endregion

        #region Start

        /// <summary>
        /// Handlers must be subscribed by Start before any of them fire; nothing is reported while
        /// the tracker is only constructed.
        /// </summary>
        public void Start()
        {
            _eventAggregator.GetEvent<AfterThemeChangedEvent>().Subscribe(OnThemeChanged);
            _eventAggregator.GetEvent<GlobalSettingsChangedEvent>().Subscribe(OnGlobalSettingsChanged);
            _eventAggregator.GetEvent<LocalizationChangedEvent>().Subscribe(OnLocalizationChanged);
            _eventAggregator.GetEvent<ActiveViewChangedEvent>().Subscribe(OnActiveViewChanged);
            _eventAggregator.GetEvent<TradingResponseReceivedEvent>().Subscribe(OnTradingResponseReceived);
            _eventAggregator.GetEvent<ServerSettingsChangedEvent>().Subscribe(OnServerSettingsChanged);

            // Hits recorded before this tracker existed are replayed through SendTiming, so they
            // pass the same filter and buffering as live ones.
            _performanceService.GetCategories().Foreach(category =>
            {
                category.GetHits().Foreach(hit =>
                {
                    SendTiming(category.Type, category.Category, hit);
                });
            });
            _performanceService.AddListener(this);
        }

        #endregion

        #region Stop

        /// <summary>
        /// Unsubscribes the same method delegates Start registered and detaches from the
        /// performance service.
        /// </summary>
        public void Stop()
        {
            _eventAggregator.GetEvent<AfterThemeChangedEvent>().Unsubscribe(OnThemeChanged);
            _eventAggregator.GetEvent<GlobalSettingsChangedEvent>().Unsubscribe(OnGlobalSettingsChanged);
            _eventAggregator.GetEvent<LocalizationChangedEvent>().Unsubscribe(OnLocalizationChanged);
            _eventAggregator.GetEvent<ActiveViewChangedEvent>().Unsubscribe(OnActiveViewChanged);
            _eventAggregator.GetEvent<TradingResponseReceivedEvent>().Unsubscribe(OnTradingResponseReceived);
            _eventAggregator.GetEvent<ServerSettingsChangedEvent>().Unsubscribe(OnServerSettingsChanged);

            _performanceService.RemoveListener(this);
        }

        #endregion

        #region OnServerSettingsChanged

        /// <summary>
        /// Receives server settings. Taking the cache lock means a timing added concurrently by
        /// SendTiming is either flushed here or added after the clear.
        /// </summary>
        private void OnServerSettingsChanged(IServerSettings serverSettings)
        {
            lock (_timingCache)
            {
                if (serverSettings != null)
                {
                    // Buffered timings are sent only when settings exist and enable analytics;
                    // otherwise they are dropped.
                    if (serverSettings.GoogleAnalyticsEnabled)
                    {
                        _timingCache.ForEach(e =>
                        {
                            _googleAnalyticsFacade.TrackTiming(e.Item1, e.Item2, e.Item3);
                        });
                    }
                }
                // The clear runs whether or not anything was sent, so buffered timings are
                // delivered at most once.
                _timingCache.Clear();
            }
        }

        #endregion

        #region OnGlobalSettingsChanged

        private void OnGlobalSettingsChanged(EventArgs obj)
        {
            // Suppresses events that leave the mode unchanged. Example: stored false, registry now
            // true, so the stored value becomes true and TradingModeChange is sent once. A later
            // settings event with the value still true returns here.
            if (_isOneClickTradingMode == _propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode)
            {
                return;
            }
            _isOneClickTradingMode = _propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode;
            _googleAnalyticsFacade.TrackEvent(EventActions.TradingModeChange);
        }

        #endregion

        #region OnThemeChanged

        private void OnThemeChanged(object obj)
        {
            // The theme name comes from the registry, not from the event payload.
            _googleAnalyticsFacade.TrackEvent(EventActions.ThemeChange, _themeRegistry.CurrentTheme.ThemeName);
        }

        #endregion

        #region OnLocalizationChanged

        private void OnLocalizationChanged(EventArgs obj)
        {
            // Reports the current provider's language as text; the event arguments are not used.
            _googleAnalyticsFacade.TrackEvent(EventActions.LanguageChange, _localizationRegistry.CurrentProvider.Language.ToString());
        }

        #endregion

        #region OnActiveViewChanged

        private void OnActiveViewChanged(object obj)
        {
            // The callback receives the active dockable view model, and only its view type is
            // reported.
            _dockingService.GetActiveModel<DockableViewModel>().Do(e =>
            {
                _googleAnalyticsFacade.TrackView(e.ViewType);
            });
        }

        #endregion

        #region OnTradingResponseReceived

        private void OnTradingResponseReceived(TradingResponseReceivedEventArgs args)
        {
            // A null OriginInfo is passed on as null through the null-conditional call.
            _googleAnalyticsFacade.TrackTrading(args.TradingAction, args.OriginInfo?.ToString());
        }

        #endregion

        /// <summary>
        /// Filtering comes first, so counters outside the whitelist are never buffered. With server
        /// settings still unknown the timing is buffered. Once known, it is sent directly if
        /// analytics is enabled and discarded if not.
        /// </summary>
        private void SendTiming(PerformanceCounterType type, object category, long timing)
        {
            if (!_timingFilter.IsEnabled(type, category))
            {
                return;
            }
            if (_session.ServerSettings == null)
            {
                // Shares the lock with OnServerSettingsChanged so adds and the flush-and-clear do
                // not interleave.
                lock (_timingCache)
                {
                    _timingCache.Add(new Tuple<object, PerformanceCounterType, long>(category, type, timing));
                }
            }
            else if (_session.ServerSettings.GoogleAnalyticsEnabled)
            {
                _googleAnalyticsFacade.TrackTiming(category, type, timing);
            }
        }
    }
}
