/*
 * Shows a list of news headlines, either for all markets or for one market, and keeps it current.
 * Setting MarketId looks up the market's name and reruns the search. SetCategoryMode clears the
 * filter and reloads the all-markets view. Both paths end in RefreshCommand, which runs DoSearch
 * with the current result cap. Show More raises that cap in steps of 25 up to 200, and any change
 * of market resets it. Subscribed events drive refreshes or redisplay, OnClose removes each
 * subscription, and the market id and linked flag are saved and restored as view state.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using IxneDor.Business.Events;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Time;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels;
using GALVENO.UI.Workspaces;
using SolnoTix.Services;
using SolnoTix.Services.Analytics;
using SolnoTix.Services.Events;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.News;
using SolnoTix.Services.Settings;
using SolnoTix.TerminalModule.Business.Events;
using SolnoTix.TerminalModule.ViewModels.Dialogs;
using SolnoTix.TerminalModule.Views.Dialogs;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Lists
{
    public class NewsListViewModel : ListViewModel<News>, IStatefulAware
    {
        /// <summary>
        /// Step by which Show More raises the request size, and the size a fresh search starts
        /// with; also the row count a search must reach before Show More is offered.
        /// </summary>
        internal const int ResultsInc = 25;
        /// <summary>
        /// Upper limit on the request size; with steps of 25 the cap goes 25, 50, … 200, so Show
        /// More can be used seven times before it disables.
        /// </summary>
        internal const int MaxResults = 200;

        private readonly IMarketsService _marketsService;
        private readonly INewsService _newsService;
        private readonly ITimeService _timeService;
        private readonly ISession _session;
        private readonly IInteractionService _interactionService;

        /// <summary>
        /// Set by DoSearch from the size of the last result; a result shorter than ResultsInc turns
        /// Show More off.
        /// </summary>
        private bool _showMoreEnabled;
        /// <summary>
        /// When true, the list follows the market chosen elsewhere through
        /// SelectedMarkerChangedEvent.
        /// </summary>
        private bool _linkedMode;
        private DateTime? _lastUpdateTime;
        private string _marketName;
        private int? _marketId;

        public bool LinkedMode
        {
            get { return _linkedMode; }
            set { Set(ref _linkedMode, value); }
        }

        public DateTime? LastUpdateTime
        {
            get { return _lastUpdateTime; }
            set { Set(ref _lastUpdateTime, value); }
        }

        public string MarketName
        {
            get { return _marketName; }
            // MarketId raises no change notification of its own, so IsMarketMode is announced
            // here, when the name changes after a market lookup or a return to all markets; an
            // unchanged name raises nothing.
            set { if (Set(ref _marketName, value)) OnPropertyChanged("IsMarketMode"); }
        }

        public bool IsMarketMode
        {
            get { return MarketId.HasValue; }
        }

        public int? MarketId
        {
            get { return _marketId; }
            // The setter doesn't compare values, so assigning the same id still resets the cap and
            // starts a new lookup and refresh.
            set { _marketId = value; OnMarketIdChanged(); }
        }

        /// <summary>
        /// Current number of items requested; starts at ResultsInc and is reset on every market
        /// change.
        /// </summary>
        private int _maxResults = ResultsInc;

        public bool IsRefreshVisible
        {
            // Before any server settings are loaded, the refresh button is shown.
            get { return _session.ServerSettings?.NewsManualRefresh ?? true; }
        }

        public IGridAware GridModel { get; }

        public IDelegateCommand LinkedModeCommand { get; }
        public IDelegateCommand ShowMoreCommand { get; }
        public IDelegateCommand ResetCommand { get; }
        public IAsyncCommand RefreshCommand { get; }
        public IAsyncCommand OpenArticleCommand { get; }
        public IDelegateCommand MarkReadCommand { get; }
        public IDelegateCommand MarkUnreadCommand { get; }

        #region Constructors

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public NewsListViewModel(
            ILocalizationRegistry localizationRegistry, 
            INewsService newsService,
            IEventAggregator eventAggregator,
            IInteractionService interactionService,
            IMarketsService marketsService,
            ITimeService timeService,
            ISession session,
            IGridAware gridAware)
            : base(localizationRegistry, eventAggregator)
        {
            _newsService = newsService;
            _interactionService = interactionService;
            _marketsService = marketsService;
            _timeService = timeService;
            _session = session;

            GridModel = AddChild(gridAware);

            LinkedModeCommand = new DelegateCommandEx(OnLinkedModeCommand);
            ResetCommand = new DelegateCommandEx(SetCategoryMode);
            RefreshCommand = new AsyncCommand(DoSearch);
            OpenArticleCommand = new AsyncCommand(OnOpenArticleCommand, () => HasSelection);
            // Each read command is enabled only when the selected item is in the opposite state,
            // so at most one of the pair is available for a selection.
            MarkReadCommand = new DelegateCommandEx(() => SetIsRead(), () => HasSelection && SelectedItem.IsUnread);
            MarkUnreadCommand = new DelegateCommandEx(() => SetIsRead(false), () => HasSelection && !SelectedItem.IsUnread);
            // Enabled only while below the cap and after a search that returned at least a full
            // step of rows.
            ShowMoreCommand = new DelegateCommandEx(OnShowMoreCommand, () => _maxResults < MaxResults && _showMoreEnabled).WithAnalytics(
                new EventAnalytics("News", "Show More", AnalyticsCategory.Research, AnalyticsScreen.News));

            // Subscribe to global settings changed event
            EventAggregator.GetEvent<GlobalSettingsChangedEvent>().Subscribe(OnGlobalSettingsChanged);
            EventAggregator.GetEvent<ClientAccountChangedEvent>().Subscribe(OnClientAccountChanged);
            EventAggregator.GetEvent<ServerSettingsChangedEvent>().Subscribe(OnServerSettingsChanged);
            // Delivered on the UI thread, where the refresh it triggers refills the bound Items
            // collection.
            EventAggregator.GetEvent<NewsChangedEvent>().Subscribe(OnNewsChanged, ThreadOption.UIThread);
            EventAggregator.GetEvent<SelectedMarkerChangedEvent>().Subscribe(OnSelectedMarkerChangedEvent);

        }

        #endregion

        private void OnSelectedMarkerChangedEvent(SelectedMarkerChangedEventArgs args)
        {
            // Ignored unless linked; a null id sent here returns the view to all markets through
            // OnMarketIdChanged.
            if (LinkedMode)
                MarketId = args.MarketId;
        }

        private void OnNewsChanged(EventArgs obj)
        {
            RefreshCommand.Execute();
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            // Re-announced so the time is formatted again for the new language.
            OnPropertyChanged("LastUpdateTime");
            base.OnLocalizationChangedEvent(obj);
        }

        #region Private Methods

        private void OnServerSettingsChanged(IServerSettings settings)
        {
            OnPropertyChanged("IsRefreshVisible");

            // Null settings only update the refresh button; otherwise the all-markets label is
            // reloaded, but only outside market mode so a market's name isn't overwritten, and the
            // list is refreshed.
            if (settings == null)
                return;
            
            if (!IsMarketMode)
                SetAllMarketName();
            RefreshCommand.Execute();
        }

        private void OnClientAccountChanged(EventArgs args)
        {
            // An account change drops any market filter and reloads the unfiltered list.
            ResetCommand.Execute();
        }

        // === Event: GlobalSettingsChanged
        private void OnGlobalSettingsChanged(EventArgs args)
        {
            // Re-evaluates each row's derived fields without fetching anything.
            Items.ForEach(i => i.RefreshFields());
            OnPropertyChanged("LastUpdateTime");
        }

        /// <summary>
        /// Started from the MarketId setter, which returns before the market lookup and refresh
        /// finish.
        /// </summary>
        private async void OnMarketIdChanged()
        {
            ResetMaxResults();

            // A null id, or an id the markets service can't resolve, falls through to
            // SetCategoryMode and the all-markets view.
            if (MarketId.HasValue)
            {
                var market = await _marketsService.GetMarketAsync(MarketId.Value);

                if (market != null)
                {
                    MarketName = market.Name;
                    RefreshCommand.Execute();
                    return;
                }
            }

            SetCategoryMode();
        }

        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();
            UpdateCommands();
        }

        public override void OnClose()
        {
            // Each subscription made in the constructor is removed so the closed view model stops
            // reacting to events.
            EventAggregator.GetEvent<GlobalSettingsChangedEvent>().Unsubscribe(OnGlobalSettingsChanged);
            EventAggregator.GetEvent<ClientAccountChangedEvent>().Unsubscribe(OnClientAccountChanged);
            EventAggregator.GetEvent<ServerSettingsChangedEvent>().Unsubscribe(OnServerSettingsChanged);
            EventAggregator.GetEvent<NewsChangedEvent>().Unsubscribe(OnNewsChanged);
            EventAggregator.GetEvent<SelectedMarkerChangedEvent>().Unsubscribe(OnSelectedMarkerChangedEvent);

            base.OnClose();
        }

        #endregion

        #region Command handlers

        private void OnLinkedModeCommand()
        {
            LinkedMode = !LinkedMode;
            // Publishes the new state together with this instance as the source.
            EventAggregator.GetEvent<LinkModeChangedEvent>().Publish(new LinkModeChangedEventArgs(this, LinkedMode));
        }

        private void OnShowMoreCommand()
        {
            // For example 25 becomes 50; the refresh then asks for 50 items and CanExecute is
            // checked again against MaxResults.
            _maxResults += ResultsInc;
            RefreshCommand.Execute();
            ShowMoreCommand.RaiseCanExecuteChanged();
        }

        private async Task DoSearch()
        {
            // Stamped before the request, so it marks when the search started.
            LastUpdateTime = _timeService.Now;

            var news = MarketId != null ? 
                await _newsService.GetMarketNewsAsync(MarketId.Value, _maxResults) : 
                await _newsService.GetNewsAsync(_maxResults);

            Items.Fill(news);

            // Compared with the step, not the cap: with a cap of 50, 30 rows keep Show More on (30
            // ≥ 25) while 20 rows turn it off.
            _showMoreEnabled = Items.Count >= ResultsInc;
            ShowMoreCommand.RaiseCanExecuteChanged();
        }

        private async Task OnOpenArticleCommand()
        {
            // The article body is fetched by StoryId only when opened, then shown in a NewsViewer
            // dialog.
            var story = await _newsService.GetNewsDetailsAsync(SelectedItem.StoryId);
            _interactionService.ShowDialog<NewsViewer, NewsViewerModel>(model =>
            {
                model.Content = story.Story;
                model.Title = story.Headline;
            });

            // Opening marks the row read locally and re-evaluates the read, unread and open
            // commands.
            SelectedItem.IsUnread = false;
            UpdateCommands();
        }
       
        #endregion

        #region Private Utility Methods
        
        private void ResetMaxResults()
        {
            _maxResults = ResultsInc;
            ShowMoreCommand.RaiseCanExecuteChanged();
        }

        private void SetCategoryMode()
        {
            // The backing field is cleared directly: going through the MarketId setter would run
            // OnMarketIdChanged, which with no id calls SetCategoryMode again without end.
            _marketId = default(int?);
            ResetMaxResults();
            SetAllMarketName();
            RefreshCommand.Execute();
        }

        private void SetAllMarketName()
        {
            MarketName = GetString("SearchForMarket_AllMarkets");
        }

        private void SetIsRead(bool isRead = true)
        {
            // Without a selection nothing changes, but the commands are still re-evaluated.
            if (SelectedItem != null)
            {
                // The row is updated first so the list reflects the change, then the state is sent
                // to the news service.
                SelectedItem.IsUnread = !isRead;
                _newsService.SetIsRead(SelectedItem.StoryId, isRead);
            }

            UpdateCommands();
        }

        private void UpdateCommands()
        {
            MarkReadCommand.RaiseCanExecuteChanged();
            MarkUnreadCommand.RaiseCanExecuteChanged();
            OpenArticleCommand.RaiseCanExecuteChanged();
        }

        #endregion

        /// <summary>
        /// Built from a constant Guid, so every instance returns the same key.
        /// </summary>
        public string Key => $"News{Guid.Empty}";

        public void RestoreState(object state)
        {
            // A state object of any other type is ignored, leaving the current values.
            if (!(state is NewsListViewModelState parameters)) return;

            // MarketId is set before LinkedMode; assigning it starts the market lookup and
            // refresh.
            MarketId = parameters.MarketId;
            LinkedMode = parameters.LinkedMode;
        }

        public object GetCurrentState(GetStateAction action)
        {
            // Only the market filter and linked flag are saved; the result cap and rows are
            // rebuilt by the next search.
            return new NewsListViewModelState
            {
                MarketId = MarketId,
                LinkedMode = LinkedMode
            };
        }
    }
}
