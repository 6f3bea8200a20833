/*
 * Builds the watchlist menu for picking a market. The menu holds a non-selectable header, then a
 * separator, then one item per watchlist ordered by DisplayOrder. Each watchlist item gets its
 * market children only when EnsureMarketsLoaded invokes its success callback. The whole list is
 * rebuilt on every WatchlistCollectionChangedEvent. OnClose unsubscribes from that event and
 * clears the services.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using IxneDor.Helpers;
using IxneDor.Logging;
using GALVENO.Services.Localization;
using GALVENO.UI.ViewModels;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Markets;
using Microsoft.Practices.Prism.Events;
using SolnoTix.TerminalModule.Business.Services.DataObjects;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.Selectors
{
	public partial class WatchListMarketSelector : MarketSelector
	{
		private const string SelectMarketKey = "Text_SelectMarket";
		private const string WatchlistsKey = "Text_Watchlists";

		/// <summary>
		/// Prefix for automation ids; for example, the header becomes "miText_Watchlists" and a
		/// watchlist with id 42 becomes "miWatchlist_42".
		/// </summary>
		private const string MenuItemPrefix = "mi";

	    private const string WatchlistAutomationIdPrefix = "Watchlist_";
        private const string MarketAutomationIdPrefix = "Market_";

        private ILogger _logger;
		private IMarketsService _marketsService;
		private IEventAggregator _eventAggregator;
		private ILocalizationRegistry _localizationRegistry;

		/// <summary>
		/// Name used by SetChild to raise change notification when Watchlists is replaced.
		/// </summary>
		private static readonly string WatchlistsPropertyName = PropertyName.For<WatchListMarketSelector>(p => p.Watchlists);
		private MenuItemModel[] _watchlists;
		public ApiMarketDTO[] Instruments { get; private set; }

		public MenuItemModel[] Watchlists
		{
			get { return _watchlists; }
			private set { SetChild(ref _watchlists, value, WatchlistsPropertyName); }
		}

		public WatchListMarketSelector(IMarketsService marketsService, IEventAggregator eventAggregator, ILocalizationRegistry localizationRegistry, ILogger logger)
			: base(marketsService)
		{
			if (marketsService == null)
				throw new ArgumentNullException("marketsService");
			if (eventAggregator == null)
				throw new ArgumentNullException("eventAggregator");
			if (localizationRegistry == null)
				throw new ArgumentNullException("localizationRegistry");
			if (logger == null)
				throw new ArgumentNullException("logger");

			_marketsService = marketsService;
			_eventAggregator = eventAggregator;
			_localizationRegistry = localizationRegistry;
			_logger = logger;

			// Subscribing before the first fill means any later change to the collection rebuilds
			// the menu.
			_eventAggregator.GetEvent<WatchlistCollectionChangedEvent>().Subscribe(OnWatchlistCollectionChangedEvent);
			Instruments = null;
			FillList();
		}
		public override void OnClose()
		{
			base.OnClose();
			// Unsubscribing before the fields are cleared keeps FillList from running against the
			// nulled services.
			_eventAggregator.GetEvent<WatchlistCollectionChangedEvent>().Unsubscribe(OnWatchlistCollectionChangedEvent);
			_eventAggregator = null;
			_marketsService = null;
			_localizationRegistry = null;
			_logger = null;
		}

		private void OnWatchlistCollectionChangedEvent(EventArgs obj)
		{
			FillList();
		}

		private void FillList()
		{
			// Select is lazy, so ToModel runs, and requests market loading, only when ToArray
			// below evaluates the sequence.
			var items = _marketsService
				.GetWatchLists()
				.OrderBy(e => e.DisplayOrder)
				.Select(ToModel);

			// Each rebuild replaces the entire array, header and separator included, rather than
			// editing it.
			Watchlists = new[]
				{
					new MenuItemModel(_localizationRegistry)
					{
						NameKey = WatchlistsKey,
						AutomationId = string.Format("{0}{1}", MenuItemPrefix, WatchlistsKey),
						IsSelectable = false
					},
					MenuItemModel.CreateSeparator(),
				}.Concat(items)
				.ToArray();
		}

		private MenuItemModel ToModel(ApiClientAccountWatchlistDTO watchlist)
		{
			var res = new MenuItemModel
			{
				Name = watchlist.WatchlistDescription,
                AutomationId = string.Format("{0}{1}{2}", MenuItemPrefix, WatchlistAutomationIdPrefix, watchlist.WatchlistId)
			};

			var items = watchlist.Items;

			// The ids are passed as they appear in the watchlist, duplicates included.
			var marketIds = items.Select(e => e.MarketId).ToArray();
			// res is returned whether or not the callback has run yet, and its Items is set only
			// on success.
			_marketsService.EnsureMarketsLoaded(marketIds, () =>
			{
				res.Items = GetMarkets(watchlist.Items);
			}, OnError);


			return res;
		}

		private void OnError(ErrorDTO obj)
		{
			// A null error is ignored, and any other error is logged as a warning.
			if (obj != null)
				_logger.Warning(obj.ToString());
		}
	}
}
