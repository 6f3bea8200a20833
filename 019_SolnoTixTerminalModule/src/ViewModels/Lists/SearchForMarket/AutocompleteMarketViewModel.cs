/*
 * Drives a market search box with delayed autocomplete and a filter menu of tags and market-type
 * toggles. Each change to SearchMask restarts an 800 ms dispatcher timer; when it fires,
 * FillAutoComplete queries the trading API with the mask, the selected tag and the CFD, spread and
 * options flags, and stores up to 20 name and market-id pairs. The filter menu is a tree under a
 * hidden root tag whose checked-item changes are re-raised as SelectedTagChanged. SetState and
 * FillState copy the search settings to and from a SearchForMarketState, and OnClose stops the
 * timer and detaches the tree handlers.
 */
using SolnoTix.Services;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.SessionManagement;
using SolnoTix.Services.Settings;
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.Services.Time;
using SolnoTix.Interfaces;
using GALVENO.UI.ViewModels;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SolnoTix.TerminalModule.ViewModels.Lists.SearchForMarket
{
    public class AutocompleteMarketViewModel : ViewModelBase
    {
        #region Constants

        /// <summary>
        /// Tag id 0 means no tag restriction: it is the id of the all-markets item and the value
        /// used whenever no tag item is selected.
        /// </summary>
        internal const int AllTagsId = 0;
        internal const int MaxAutocompleteResultsCount = 20;
        /// <summary>
        /// One more result than the display limit is requested from the server (21 for a limit of
        /// 20), while FillAutoComplete keeps only the first 20.
        /// </summary>
        internal const int MarketSearchMaxResultsCount = MaxAutocompleteResultsCount + 1;
        internal const string AllMarketsKey = "SearchForMarket_AllMarkets";
        internal const string ShowCfdsKey = "SearchForMarket_ShowCfds";
        internal const string ShowSpreadsKey = "SearchForMarket_ShowSpreads";
        internal const string ShowOptionsMarketsKey = "SearchForMarket_ShowOptionsMarkets";

        #endregion

        #region Property

        public ObservableCollectionEx<FilterMenuItemViewModel> FilterItems { get; }

        #endregion

        #region Public events

        public event EventHandler SelectedTagChanged;

        #endregion

        #region Private fields

        /// <summary>
        /// A single separator instance, yielded by GetFiterItems between the tag items and the
        /// market-type toggles.
        /// </summary>
        private readonly FilterMenuItemViewModel _separator = new FilterMenuItemViewModel { IsSeparator = true };

        private TagFilterMenuItemViewModel _allInstrumentsItem;
        private TagFilterMenuItemViewModel[] _topLevelTagItems;
        private FilterMenuItemViewModel _cdfMarketsItem;
        private FilterMenuItemViewModel _spreadMarketsItem;
        private FilterMenuItemViewModel _optionsMarketsItem;
        /// <summary>
        /// Unnamed root whose children are the top-level tag items followed by the all-markets
        /// item; the root itself never appears in FilterItems.
        /// </summary>
        private TagFilterMenuItemViewModel _rootTag;

        private readonly ITagFilterBuilder _tagFilterBuilder;
        private readonly IDispatcherTimer _autoCompleteTimer;
        private readonly ITradingApiService _tradingApiService;
        private readonly ISession _session;
        private readonly ILogger _logger;
        private readonly IMarketsService _marketsService;

        private bool _isDropDownOpen;
        private NameValuePair<int>[] _autoComplete;
        private string _searchMask = string.Empty;

        #endregion

        #region Constructors

        public AutocompleteMarketViewModel(ILocalizationRegistry localizationRegistry,
            ITradingApiService tradingApiService, ISession session,
            IMarketsService marketsService, ILogger logger, IDispatcherTimer dispatcherTimer,
            ITagFilterBuilder tagFilterBuilder) : base(localizationRegistry)
        {
            _marketsService = marketsService;
            _tradingApiService = tradingApiService;
            _session = session;
            _logger = logger;

            _autoCompleteTimer = dispatcherTimer;
            // Because each mask change stops and restarts the timer, a search runs only once
            // typing has paused for 800 ms.
            _autoCompleteTimer.Interval = new TimeSpan(0, 0, 0, 0, 800);
            _autoCompleteTimer.Tick += OnAutoCompleteTick;

            _tagFilterBuilder = tagFilterBuilder;

            FilterItems = new ObservableCollectionEx<FilterMenuItemViewModel>();
            // CreateFilterItems reads the markets service, session and tag builder, so it must run
            // after those fields are assigned.
            CreateFilterItems();
        }

        #endregion

        #region Public and internal properties

        #region Status properties

        /// <summary>
        /// A one-shot request: the next search that completes opens the drop-down and resets this
        /// flag to false.
        /// </summary>
        public bool NeedDropDown { get; set; }

        /// <summary>
        /// While true, writes to SearchMask are ignored, and a search that completes discards its
        /// result and resets the flag.
        /// </summary>
        public bool StopAutocomplete { get; set; }

        public bool IsDropDownOpen
        {
            get { return _isDropDownOpen; }
            set { Set(ref _isDropDownOpen, value, "IsDropDownOpen"); }
        }

        #endregion

        #region Public and internal properties

        #region Autocomplete properties

        public NameValuePair<int>[] AutoComplete
        {
            get { return _autoComplete; }
            protected set
            {
                // Arrays that compare equal through ArrayEquals are not stored again, so identical
                // result sets raise no change notification.
                if (_autoComplete.ArrayEquals(value))
                {
                    return;
                }
                Set(ref _autoComplete, value, "AutoComplete");
            }
        }

        public string SearchMask
        {
            get { return _searchMask; }
            set
            {
                if (StopAutocomplete)
                {
                    return;
                }
                // OnMaskChanged is passed to Set as the callback run for the new value, which
                // clears suggestions or restarts the delay timer.
                Set(ref _searchMask, value, OnMaskChanged, "SearchMask");
            }
        }

        #endregion

        #endregion

        #endregion

        #region Methods

        #region Public methods

        /// <summary>
        /// The mask is restored through SetSearchMask, so no autocomplete search starts. The stored
        /// tag is checked only if it is found in the tree by id and option filter; for TagId 0, or
        /// an id no longer in the tree, the all-markets item is checked instead.
        /// </summary>
        internal void SetState(SearchForMarketState searchForMarketState)
        {
            _cdfMarketsItem.IsChecked = searchForMarketState.ShowCdfMarket;
            _spreadMarketsItem.IsChecked = searchForMarketState.ShowSpreadMarket;
            _optionsMarketsItem.IsChecked = searchForMarketState.ShowOptionsMarket;
            SetSearchMask(searchForMarketState.SearchMask);
            if (searchForMarketState.TagId != AllTagsId)
            {
                var tagFilterMenu = _rootTag.FindTagById(searchForMarketState.TagId, searchForMarketState.OptionFilter);
                if (tagFilterMenu != null)
                {
                    _allInstrumentsItem.IsChecked = false;
                    tagFilterMenu.IsChecked = true;
                    return;
                }
            }
            _allInstrumentsItem.IsChecked = true;
        }

        /// <summary>
        /// With no tag item selected, TagId becomes 0 and OptionFilter null. NeedPopularSearch is
        /// written as false here whatever its previous value.
        /// </summary>
        internal void FillState(SearchForMarketState searchForMarketState)
        {
            var tagFilterMenu = GetSelectedTag();
            searchForMarketState.NeedPopularSearch = false;
            searchForMarketState.OptionFilter = tagFilterMenu?.OptionFilter;
            searchForMarketState.SearchMask = SearchMask;
            searchForMarketState.TagId = tagFilterMenu?.TagId ?? AllTagsId;
            searchForMarketState.ShowCdfMarket = _cdfMarketsItem.IsChecked;
            searchForMarketState.ShowSpreadMarket = _spreadMarketsItem.IsChecked;
            searchForMarketState.ShowOptionsMarket = _optionsMarketsItem.IsChecked;
        }

        public override void OnClose()
        {
            // The timer is stopped before its Tick handler is removed, then handlers are detached
            // from the whole tag tree before the menu lists are emptied.
            _autoCompleteTimer.Stop();
            _autoCompleteTimer.Tick -= OnAutoCompleteTick;
            UnsubscribeToCheckedItemChanged(_rootTag);
            foreach (var tagFilterMenuItemViewModel in FilterItems.OfType<TagFilterMenuItemViewModel>())
            {
                tagFilterMenuItemViewModel.Children.Clear();
            }
            FilterItems.Clear();
            base.OnClose();
        }

        /// <summary>
        /// Restores the defaults: CFDs and spreads shown, options hidden, all markets selected. The
        /// final SetSearchMask empties the mask even when StopAutocomplete made the SearchMask
        /// setter ignore the write.
        /// </summary>
        public virtual void Clear()
        {
            _cdfMarketsItem.IsChecked = true;
            _spreadMarketsItem.IsChecked = true;
            _optionsMarketsItem.IsChecked = false;
            _allInstrumentsItem.IsChecked = true;
            SearchMask = string.Empty;
            AutoComplete = null;
            SetSearchMask(string.Empty);
        }

        public async Task FillAutoComplete()
        {
            // Stopping the repeating timer first makes each pause in typing produce a single
            // search rather than one per interval.
            _autoCompleteTimer.Stop();
            try
            {
                var response = await _tradingApiService.SearchWithTags(GetQuery(SearchMask),
                    GetSelectedTag()?.TagId ?? AllTagsId,
                    _cdfMarketsItem.IsChecked, _spreadMarketsItem.IsChecked,
                    _optionsMarketsItem.IsChecked, false, MarketSearchMaxResultsCount,
                    _session.TradingAccountId);
                // If StopAutocomplete was set while the request was in flight, the result is
                // discarded and the flag is reset for the next search.
                if (StopAutocomplete)
                {
                    StopAutocomplete = false;
                    return;
                }
                FillAutoComplete(response.Markets.Cast<IMarketBaseInfo>().ToArray());
                if (NeedDropDown)
                {
                    // The field is written and the notification raised directly, and NeedDropDown
                    // is reset, so each request opens the drop-down once.
                    _isDropDownOpen = true;
                    OnPropertyChanged("IsDropDownOpen");
                    NeedDropDown = false;
                }
            }
            catch (Exception ex)
            {
                _logger.Warning(ex);
            }
        }

        public TagFilterMenuItemViewModel GetSelectedTag()
        {
            // The all-markets item's parent is _rootTag, so the whole tree is searched; the result
            // is null when the found item is not a TagFilterMenuItemViewModel.
            return _allInstrumentsItem.Parent.FindSelectedTag() as TagFilterMenuItemViewModel;
        }

        #endregion

        #region Internal methods

        internal void StopTimer()
        {
            _autoCompleteTimer.Stop();
        }

        internal virtual void FillAutoComplete(IMarketBaseInfo[] markets)
        {
            // For example, 21 markets returned by the server give the first 20 name and MarketId
            // pairs in server order.
            AutoComplete =
                markets.Select(e => new NameValuePair<int>(e.Name, e.MarketId)).Take(MaxAutocompleteResultsCount).ToArray();
        }

        internal void CreateFilterItems()
        {
            _cdfMarketsItem = new FilterMenuItemViewModel
            {
                Name = GetString(ShowCfdsKey),
                MenuItemAutomationId = ShowCfdsKey,
                IsChecked = true
            };

            _spreadMarketsItem = new FilterMenuItemViewModel
            {
                Name = GetString(ShowSpreadsKey),
                MenuItemAutomationId = ShowSpreadsKey,
                IsChecked = true
            };

            _optionsMarketsItem = new FilterMenuItemViewModel
            {
                Name = GetString(ShowOptionsMarketsKey),
                MenuItemAutomationId = ShowOptionsMarketsKey
            };

            _rootTag = new TagFilterMenuItemViewModel();
            _allInstrumentsItem = new TagFilterMenuItemViewModel(GetString(AllMarketsKey), AllTagsId, _rootTag)
            {
                IsChecked = true,
                MenuItemAutomationId = AllMarketsKey
            };

            // Primary tags are ordered by descending Weighting, and each top-level item is built
            // with the server's popular-market tag id.
            _topLevelTagItems = _marketsService.PrimaryTags
                .OrderByDescending(e => e.Weighting)
                    .Select(tag => _tagFilterBuilder.CreateTopLevelTagItem(_rootTag, tag, _session.ServerSettings.PopularMarketTagId)).ToArray();

            _rootTag.Children.AddRange(_topLevelTagItems);
            // The all-markets item is added last to the root's children, while GetFiterItems
            // places it first in the menu.
            _rootTag.Children.Add(_allInstrumentsItem);
            // Subscribing after all children are added hooks every item in the finished tree.
            SubscribeToCheckedItemChanged(_rootTag);
            FillFilterItems();
        }

        internal SearchInfo GetSearchInfo()
        {
            var selectedTagMenuItem = GetSelectedTag();
            // No selection or the all-markets item maps to the root tag; any other selection is
            // looked up again in the tree by id and option filter.
            var tagFilterMenuItemViewModel = selectedTagMenuItem == null ||
                                             selectedTagMenuItem.TagId == AllTagsId
                ? _rootTag
                : _rootTag.FindTagById(selectedTagMenuItem.TagId, selectedTagMenuItem.OptionFilter);
            return new SearchInfo(SearchMask, tagFilterMenuItemViewModel);
        }

        #endregion

        #endregion

        #region Protected methods

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            UpdateFilterItemsLocalization();
        }

        protected virtual void OnMaskChanged()
        {
            // A blank or whitespace-only mask clears the suggestions at once without contacting
            // the server.
            if (string.IsNullOrWhiteSpace(SearchMask))
            {
                AutoComplete = null;
                return;
            }
            if (_autoCompleteTimer.IsEnabled)
            {
                _autoCompleteTimer.Stop();
            }
            // Typing "a" and then "ab" within 800 ms restarts the timer twice, so only "ab" is
            // searched.
            _autoCompleteTimer.Start();
        }

        #endregion

        #region Private methods

        private void OnSelectedTagChanged(object sender, EventArgs e)
        {
            SelectedTagChanged?.Invoke(this, EventArgs.Empty);
        }

        private void FillFilterItems()
        {
            FilterItems.Fill(GetFiterItems());
        }

        private void SetSearchMask(string text)
        {
            // Writes the field and raises the notification without going through the setter, so
            // neither the StopAutocomplete check nor OnMaskChanged applies and no search starts.
            _searchMask = text;
            OnPropertyChanged("SearchMask");
        }

        private string GetQuery(string query)
        {
            var selectedTag = GetSelectedTag();
            if (!selectedTag.OptionFilter.HasValue)
            {
                return query;
            }
            // When the selected tag carries an option filter, its postfix is appended to the query
            // after a single space.
            var filterPatternValue = OptionFilterExtensions.GetPostfix(selectedTag.OptionFilter.Value);
            return $"{query} {filterPatternValue}";
        }

        private void SubscribeToCheckedItemChanged(FilterMenuItemViewModel menuItem)
        {
            menuItem.CheckedItemChanged += OnSelectedTagChanged;
            // Walks the tree recursively; UnsubscribeToCheckedItemChanged mirrors the same walk to
            // remove the handler.
            menuItem.Children.ForEach(SubscribeToCheckedItemChanged);
        }

        private void UnsubscribeToCheckedItemChanged(FilterMenuItemViewModel menuItem)
        {
            menuItem.CheckedItemChanged -= OnSelectedTagChanged;
            menuItem.Children.ForEach(UnsubscribeToCheckedItemChanged);
        }

        private void UpdateFilterItemsLocalization()
        {
            // The menu is emptied and refilled so it shows the renamed items; only top-level tags
            // that have children are passed to the builder for relocalization.
            FilterItems.Clear();
            _allInstrumentsItem.Name = GetString(AllMarketsKey);
            _allInstrumentsItem.MenuItemAutomationId = AllMarketsKey;
            _cdfMarketsItem.Name = GetString(ShowCfdsKey);
            _cdfMarketsItem.MenuItemAutomationId = ShowCfdsKey;
            _spreadMarketsItem.Name = GetString(ShowSpreadsKey);
            _spreadMarketsItem.MenuItemAutomationId = ShowSpreadsKey;
            _optionsMarketsItem.Name = GetString(ShowOptionsMarketsKey);
            _optionsMarketsItem.MenuItemAutomationId = ShowOptionsMarketsKey;
            _topLevelTagItems.Where(p => p.Children.Any()).Foreach(_tagFilterBuilder.UpdateFilterLocalization);
            FillFilterItems();
        }

        private IEnumerable<FilterMenuItemViewModel> GetFiterItems()
        {
            yield return _allInstrumentsItem;
            foreach (var item in _topLevelTagItems)
            {
                yield return item;
            }

            // Before login the menu holds only the all-markets item and the top-level tags.
            if (_session.Status != SessionStatus.LoggedIn)
            {
                yield break;
            }

            var showOptions = _session?.ServerSettings?.MarketSearch?.ShowOptionFilters ?? false;
            var isMultiAccount = _session?.ActiveClientAccount?.ActiveAccountsCount > 1;
            // The separator appears only when at least one toggle follows it: the CFD and spread
            // toggles for more than one active account, the options toggle when the server enables
            // option filters. For example, one account with option filters enabled yields all
            // markets, the tags, the separator and the options item.
            if (!showOptions && !isMultiAccount)
            {
                yield break;
            }
            yield return _separator;

            if (isMultiAccount)
            {
                yield return _cdfMarketsItem;
                yield return _spreadMarketsItem;
            }
            if (showOptions)
            {
                yield return _optionsMarketsItem;
            }
        }

        /// <summary>
        /// FillAutoComplete catches and logs its own exceptions, so awaiting it in this async void
        /// handler does not let a search failure escape.
        /// </summary>
        private async void OnAutoCompleteTick(object sender, EventArgs e)
        {
            await FillAutoComplete();
        }

        #endregion
    }
}
