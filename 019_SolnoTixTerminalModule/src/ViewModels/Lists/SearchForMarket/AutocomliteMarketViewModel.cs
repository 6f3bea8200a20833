/*
 * Drives a market search box that suggests markets as the user types and offers a filter menu of
 * tags and product checkboxes. Mask edits restart an 800 ms DispatcherTimer. When it fires,
 * FillAutoComplete sends a tag search through the queue facade, built from the mask, the selected
 * tag and the checkbox states. SetAtutoComplete receives the response, converts it to name/id
 * pairs and can open the drop-down once. The filter menu is a tree under a hidden root tag, and
 * any checked-item change anywhere in that tree is re-raised as SelectedTagChanged. SetState and
 * FillState copy the filters and mask to and from a State object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Threading;
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Helpers;
using IxneDor.Logging;
using IxneDor.Monads;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using SolnoTix.Interfaces;
using GALVENO.UI;
using GALVENO.UI.ViewModels;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Queues;
using SolnoTix.Services.Queues.Requests;
using SolnoTix.Services.SessionManagement;
using SolnoTix.TerminalModule.Business.Services.SessionManagement;
using GALVENO.UI.Core;

namespace SolnoTix.TerminalModule.ViewModels.Lists.SearchForMarket
{
    public class AutocomliteMarketViewModel : ViewModelBase
    {
        #region Consts/Statics

        /// <summary>
        /// Tag id that stands for "all markets". It is stored in State and sent in requests
        /// whenever no specific tag is selected.
        /// </summary>
        internal const int AllTagsId = 0;

        private const string AllMarketsKey = "SearchForMarket_AllMarkets";
        private const string ShowCfdsKey = "SearchForMarket_ShowCfds";
        private const string ShowSpreadsKey = "SearchForMarket_ShowSpreads";
        private const string ShowOptionsMarkets = "SearchForMarket_ShowOptionsMarkets";

        #endregion

        #region Fields

        /// <summary>
        /// One separator instance is reused every time the menu list is rebuilt.
        /// </summary>
        private readonly FilterMenuItemViewModel _separator = new FilterMenuItemViewModel { IsSeparator = true };

        private TagFilterMenuItemViewModel _allInstrumentsItem;
        private TagFilterMenuItemViewModel[] _topLevelTagItems;
        private FilterMenuItemViewModel _cdfMarketsItem;
        private FilterMenuItemViewModel _spreadMarketsItem;
        private FilterMenuItemViewModel _optionsMarketsItem;
        /// <summary>
        /// Debounce timer. Background priority means it ticks on the UI dispatcher after
        /// higher-priority work has run.
        /// </summary>
        private readonly DispatcherTimer _autoCompleteTimer = new DispatcherTimer(DispatcherPriority.Background);
        private TagFilterMenuItemViewModel _rootTag;
        private readonly TagFilterBuilder _tagFilterBuilder;

        private readonly IQueueFacade _queueFacade;
        private readonly ISessionManager _sessionManager;
        private readonly ILogger _logger;
        private readonly IMarketsService _marketsService;

        /// <summary>
        /// One-shot flag. When it is set, the next accepted search response opens the drop-down and
        /// then clears the flag.
        /// </summary>
        public bool NeedDropDown = false;

        #endregion

        #region Public Properties

        public ObservableCollectionEx<FilterMenuItemViewModel> FilterItems { get; private set; }

        /// <summary>
        /// While true, typed mask changes are ignored, and the next search response is thrown away;
        /// handling that response resets the flag to false.
        /// </summary>
        public bool StopAutocomplite { get; set; }

        private bool _isDropDownOpen;

        public bool IsDropDownOpen
        {
            get { return _isDropDownOpen; }
            set
            {
                Set(ref _isDropDownOpen, value, IsDropDownOpenPropertyName);
            }
        }

        static readonly string IsDropDownOpenPropertyName = PropertyName.For<AutocomliteMarketViewModel>(p => p.IsDropDownOpen);

        private NameValuePair<int>[] _autoComplete;

        internal static readonly string AutoCompletePropertyName = PropertyName.For<AutocomliteMarketViewModel>(p => p.AutoComplete);

        public NameValuePair<int>[] AutoComplete
        {
            get { return _autoComplete; }
            protected set
            {
                // Returns early when ArrayEquals reports the new array equal to the current one,
                // so bindings see no change notification.
                if (_autoComplete.ArrayEquals(value))
                    return;

                Set(ref _autoComplete, value, AutoCompletePropertyName);
            }
        }

        private string _searchMask = string.Empty;

        internal static readonly string SearchMaskPropertyName = PropertyName.For<AutocomliteMarketViewModel>(p => p.SearchMask);

        public string SearchMask
        {
            get
            {
                return _searchMask;
            }
            set
            {
                // Only this public setter is blocked by the flag. SetSearchMaskInternal writes the
                // field directly.
                if (StopAutocomplite)
                    return;

                // OnMaskChanged runs as the change callback, which clears the suggestions or
                // restarts the debounce timer.
                Set(ref _searchMask, value, OnMaskChanged, SearchMaskPropertyName);
            }
        }

        public event EventHandler SelectedTagChanged;

        #endregion

        #region Constructors

        public AutocomliteMarketViewModel(ILocalizationRegistry localizationRegistry, IQueueFacade queueFacade, ISessionManager sessionManager,
                        IMarketsService marketsService, ILogger logger)
            : base(localizationRegistry)
        {
            _marketsService = marketsService;
            _queueFacade = queueFacade;
            _sessionManager = sessionManager;
            _logger = logger;

            _autoCompleteTimer.Interval = TimeSpan.FromMilliseconds(800);
            _autoCompleteTimer.Tick += OnAutoCompleteTick;

            _tagFilterBuilder = new TagFilterBuilder(localizationRegistry);

            FilterItems = new ObservableCollectionEx<FilterMenuItemViewModel>();

            CreateFilterItems();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Restores the checkbox states and the mask. The mask goes in without starting the
        /// debounce timer. A tag is selected only if its id and option filter can still be found in
        /// the current tree.
        /// </summary>
        internal void SetState(State state)
        {
            _cdfMarketsItem.IsChecked = state.ShowCdfMarket;
            _spreadMarketsItem.IsChecked = state.ShowSpreadMarket;
            _optionsMarketsItem.IsChecked = state.ShowOptionsMarket;
            SetSearchMaskInternal(state.SearchMask);

            // If the tag is AllTagsId or is no longer in the tree, the method falls through and
            // selects "all markets".
            if (state.TagId != AllTagsId)
            {
                var tag = _rootTag.FindTagById(state.TagId, state.OptionFilter);

                if (tag != null)
                {
                    _allInstrumentsItem.IsChecked = false;
                    tag.IsChecked = true;

                    return;
                }
            }

            _allInstrumentsItem.IsChecked = true;
        }

        /// <summary>
        /// Mirror of SetState. With no selected tag, it stores AllTagsId and a null option filter.
        /// NeedPopularSearch is always set to false.
        /// </summary>
        internal void FillState(State state)
        {
            var tag = GetSelectedTag();

            state.NeedPopularSearch = false;
            state.OptionFilter = tag == null ? null : tag.OptionFilter;
            state.SearchMask = SearchMask;
            state.TagId = tag == null ? AllTagsId : tag.TagId;
            state.ShowCdfMarket = _cdfMarketsItem.IsChecked;
            state.ShowSpreadMarket = _spreadMarketsItem.IsChecked;
            state.ShowOptionsMarket = _optionsMarketsItem.IsChecked;
        }

        /// <summary>
        /// Stops and unhooks the timer, detaches every handler in the tag tree, then empties the
        /// menu lists.
        /// </summary>
        public override void OnClose()
        {
            _autoCompleteTimer.Stop();
            _autoCompleteTimer.Tick -= OnAutoCompleteTick;

            UnsubscribeToCheckedItemChanged(_rootTag);

            foreach (var item in FilterItems.OfType<TagFilterMenuItemViewModel>())
            {
                item.Children.Clear();

            }

            FilterItems.Clear();

            base.OnClose();
        }

        /// <summary>
        /// Resets to the defaults used at construction: CFD and spread on, options off, all markets
        /// selected, and no mask or suggestions.
        /// </summary>
        public void Clear()
        {
            _cdfMarketsItem.IsChecked = true;
            _spreadMarketsItem.IsChecked = true;
            _optionsMarketsItem.IsChecked = false;
            _allInstrumentsItem.IsChecked = true;
            SearchMask = string.Empty;
            AutoComplete = null;

            // Raises the mask change notification directly, so bindings refresh even if the public
            // setter was skipped because StopAutocomplite was set.
            SetSearchMaskInternal(string.Empty);
        }

        public void FillAutoComplete()
        {
            // Stopping first keeps a manual call from being followed by a duplicate timer-driven
            // search.
            _autoCompleteTimer.Stop();

            var tag = GetSelectedTag();
            // The request allows up to 21 results, but FillAutoComplete(markets) keeps at most 20.
            // For example, a 21-market response shows the first 20.
            var para = new SearchWithTagsParams
            {
                Query = GetQuery(SearchMask),
                TagId = tag == null ? AllTagsId : tag.TagId,
                CheckCfdProducts = _cdfMarketsItem.IsChecked,
                CheckOptions = _optionsMarketsItem.IsChecked,
                CheckSpreadProducts = _spreadMarketsItem.IsChecked,
                UseMobileShortName = false,
                MaxResults = 21
            };

            // The search runs asynchronously. Results go to SetAtutoComplete and failures go to
            // OnError.
            _queueFacade.SearchMarketsWithTags(para, SetAtutoComplete, OnError);
        }

        public TagFilterMenuItemViewModel GetSelectedTag()
        {
            // Searches from the parent of the all-markets item for the checked tag. Returns null
            // if the result is not a TagFilterMenuItemViewModel.
            return _allInstrumentsItem.Parent.FindSelectedTag() as TagFilterMenuItemViewModel;
        }

        #endregion

        #region Internal Mehods
        
        internal void StopTimer()
        {
            _autoCompleteTimer.Stop();
        }

        /// <summary>
        /// Keeps the order of the response and only its first 20 markets, as display name plus
        /// market id.
        /// </summary>
        internal virtual void FillAutoComplete(IMarketBaseInfo[] markets)
        {
            AutoComplete = markets
                                .Select(e => new NameValuePair<int>(e.Name, e.MarketId))
                                .Take(20)
                                .ToArray();
        }

        #endregion


        #region Protected Mehods

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);

            UpdateFilterItemsLocalization();
        }

        #endregion

        #region Private Mehods

        /// <summary>
        /// Builds the menu model once. CFD and spread start checked and options unchecked. The
        /// top-level tags come from PrimaryTags, ordered by descending Weighting.
        /// </summary>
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
                Name = GetString(ShowOptionsMarkets),
                MenuItemAutomationId = ShowOptionsMarkets
            };

            _rootTag = new TagFilterMenuItemViewModel();

            _allInstrumentsItem = new TagFilterMenuItemViewModel(GetString(AllMarketsKey), AllTagsId, _rootTag)
            {
                IsChecked = true,
                MenuItemAutomationId = AllMarketsKey
            };

            _topLevelTagItems = _marketsService.PrimaryTags.OrderByDescending(e => e.Weighting)
                                    .Select(tag => _tagFilterBuilder.CreateTopLevelTagItem(_rootTag, tag))
                                    .ToArray();

            // In the tree the all-markets item comes after the tags, but GetFiterItems puts it
            // first in the visible menu.
            _rootTag.Children.AddRange(_topLevelTagItems);
            _rootTag.Children.Add(_allInstrumentsItem);

            // Subscribing after every child is attached means each node of the tree gets the
            // handler.
            SubscribeToCheckedItemChanged(_rootTag);

            FillFilterItems();
        }

        private void FillFilterItems()
        {
            FilterItems.Fill(GetFiterItems());
        }

        /// <summary>
        /// Sets the mask without OnMaskChanged, so no search starts and StopAutocomplite does not
        /// block the write.
        /// </summary>
        private void SetSearchMaskInternal(string text)
        {
            _searchMask = text;
            OnPropertyChanged(SearchMaskPropertyName);
        }

        private string GetQuery(string query)
        {   
            var tag = GetSelectedTag();

            // With an option filter, a space and its postfix are appended to the mask; otherwise
            // the mask is sent unchanged.
            if (tag.OptionFilter != null)
            {
                return query + " " + tag.OptionFilter.Value.GetPostfix();
            }

            return query;
        }

        /// <summary>
        /// Walks the tree recursively so each node's CheckedItemChanged is routed to the same
        /// handler. UnsubscribeToCheckedItemChanged undoes this with the same walk.
        /// </summary>
        private void SubscribeToCheckedItemChanged(FilterMenuItemViewModel obj)
        {
            obj.CheckedItemChanged += OnSelectedTagChanged;

            obj.Children.ForEach(SubscribeToCheckedItemChanged);
        }

        private void UnsubscribeToCheckedItemChanged(FilterMenuItemViewModel obj)
        {
            obj.CheckedItemChanged -= OnSelectedTagChanged;

            obj.Children.ForEach(UnsubscribeToCheckedItemChanged);
        }

        /// <summary>
        /// Re-raises any tree change as a single event, with this view model as sender and empty
        /// args.
        /// </summary>
        private void OnSelectedTagChanged(object sender, EventArgs e)
        {
            var handler = SelectedTagChanged;

            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        internal SearchInfo GetSearchInfo()
        {
            var tag = GetSelectedTag();
            // A specific tag is looked up again in the tree by id and option filter. "All markets"
            // or no selection use the whole root as the search scope.
            var root = tag == null || tag.TagId == AllTagsId ? _rootTag : _rootTag.FindTagById(tag.TagId, tag.OptionFilter);

            
            return new SearchInfo(SearchMask, root);
        }

        private void UpdateFilterItemsLocalization()
        {
            // The visible list is emptied first, then refilled after renaming, so the menu picks
            // up the new names.
            FilterItems.Clear();

            _allInstrumentsItem.Name = GetString(AllMarketsKey);
            _allInstrumentsItem.MenuItemAutomationId = AllMarketsKey;
            _cdfMarketsItem.Name = GetString(ShowCfdsKey);
            _cdfMarketsItem.MenuItemAutomationId = ShowCfdsKey;
            _spreadMarketsItem.Name = GetString(ShowSpreadsKey);
            _spreadMarketsItem.MenuItemAutomationId = ShowSpreadsKey;
            _optionsMarketsItem.Name = GetString(ShowOptionsMarkets);
            _optionsMarketsItem.MenuItemAutomationId = ShowOptionsMarkets;

            // Only top-level tags that have children are passed to the builder for localization
            // updates.
            _topLevelTagItems.Where(p => p.Children.Any()).Foreach(_tagFilterBuilder.UpdateFilterLocalization);

            FillFilterItems();
        }

        /// <summary>
        /// Menu order is: all markets, the top-level tags, then, only when logged in, an optional
        /// separator and the checkboxes.
        /// </summary>
        private IEnumerable<FilterMenuItemViewModel> GetFiterItems()
        {
            yield return _allInstrumentsItem;

            foreach (var item in _topLevelTagItems)
            {
                yield return item;
            }

            if (_sessionManager.Status != SessionStatus.LoggedIn)
            {
                yield break;
            }

            // Both flags use false as the fallback value given to Return when the chain yields
            // nothing.
            var needOption = _sessionManager
                                .With(e => e.ServerSettings)
                                .With(e => e.MarketSearch)
                                .Return(e => e.ShowOptionFilters, false);

            var needMt5 = _sessionManager
                                .With(e => e.ActiveClientAccount)
                                .Return(e => e.ActiveAccountsCount > 1, false);
            // The separator appears only if at least one checkbox group follows. For example, with
            // two active accounts and option filters off, the menu shows the separator, CFD and
            // spread.
            if (needOption || needMt5)
            {
                yield return _separator;
            }

            if (needMt5)
            {
                yield return _cdfMarketsItem;
                yield return _spreadMarketsItem;
            }

            if (needOption)
            {
                yield return _optionsMarketsItem;    
            }
        }

        /// <summary>
        /// A blank or whitespace mask clears the suggestions at once and does not restart the
        /// timer.
        /// </summary>
        protected virtual void OnMaskChanged()
        {
            if (string.IsNullOrWhiteSpace(SearchMask))
            {
                AutoComplete = null;
                return;
            }

            // Stop followed by Start restarts the full 800 ms interval, so a search goes out only
            // after a pause in typing.
            if (_autoCompleteTimer.IsEnabled)
            {
                _autoCompleteTimer.Stop();
            }

            _autoCompleteTimer.Start();
        }

        protected virtual void OnError(ErrorDTO obj)
        {
            _logger.Warning(obj.BuildDetails());
        }

        #endregion

        #region Event Handling

        private void OnAutoCompleteTick(object sender, EventArgs e)
        {
            FillAutoComplete();
        }

        private void SetAtutoComplete(MarketInformationSearchWithTagsResponseDTO response)
        {
            // Consumes the flag and drops this one response.
            if (StopAutocomplite)
            {
                StopAutocomplite = false;
                return;
            }

            FillAutoComplete(response.Markets.Cast<IMarketBaseInfo>().ToArray());

            // The backing field is set and the change raised directly, bypassing Set, then the
            // flag is cleared so later responses leave the drop-down alone.
            if (NeedDropDown)
            {
                _isDropDownOpen = true;
                OnPropertyChanged(IsDropDownOpenPropertyName);
                NeedDropDown = false;

                return;
            }
        }

        #endregion
    }
}
