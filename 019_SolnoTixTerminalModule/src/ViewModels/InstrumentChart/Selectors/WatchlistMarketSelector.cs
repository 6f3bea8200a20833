/*
 * Builds a chart's market-picker menu from the user's watchlists. FillLists produces a
 * non-selectable "Watchlists" header, a separator, and one item per watchlist in DisplayOrder.
 * Each watchlist item gets a submenu of its markets, fetched in one batch from the markets
 * service. The menu is rebuilt whenever a WatchlistCollectionChangedEvent arrives, until OnClose
 * unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.UI.ViewModels;
using SolnoTix.Services.Markets;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.Selectors
{
    public class WatchlistMarketSelector : MarketSelector
    {
        private const string SelectMarketKey = "Text_SelectMarket";
        private const string WatchlistsKey = "Text_Watchlists";
        private const string MenuItemPrefix = "mi";
        private const string WatchlistAutomationIdPrefix = "Watchlist_";
        private const string MarketAutomationIdPrefix = "Market_";
        private readonly IWatchlistService _watchlistService;
        private IEventAggregator _eventAggregator;
        private ILocalizationRegistry _localizationRegistry;
        private ILogger _logger;

        public WatchlistMarketSelector(IMarketsService marketsService, IEventAggregator eventAggregator, ILocalizationRegistry localizationRegistry, ILogger logger, IWatchlistService watchlistService)
            : base(marketsService)
        {
            _eventAggregator = eventAggregator;
            _localizationRegistry = localizationRegistry;
            _logger = logger;
            _watchlistService = watchlistService;
            _eventAggregator.GetEvent<WatchlistCollectionChangedEvent>().SubscribeTask(OnWatchlistCollectionChangedEvent);

            Instruments = null;
        }

        public override void OnClose()
        {
            base.OnClose();

            // The event subscription is removed before the references are dropped, so no
            // event-driven rebuild starts after closing.
            _eventAggregator.GetEvent<WatchlistCollectionChangedEvent>().UnsubscribeTask(OnWatchlistCollectionChangedEvent);
            _eventAggregator = null;
            _localizationRegistry = null;
            _logger = null;
        }

        private Task OnWatchlistCollectionChangedEvent(EventArgs arg)
        {
            return FillLists();
        }

        /// <summary>
        /// Watchlists is replaced with a complete new array rather than filled step by step.
        /// </summary>
        public override async Task FillLists()
        {
            var watchlists = new List<MenuItemModel>();
            watchlists.Add(new MenuItemModel(_localizationRegistry) { NameKey = WatchlistsKey, AutomationId = MenuItemPrefix + "Text_Watchlists", IsSelectable = false });
            watchlists.Add(MenuItemModel.CreateSeparator());

            // Task.WhenAll fetches all watchlists' markets concurrently but keeps input order.
            // Watchlists with DisplayOrder 2 and 1 therefore appear as 1, then 2, after the header
            // and separator.
            var wl = watchlists.Concat(await Task.WhenAll(_watchlistService.GetWatchlists().OrderBy(e => e.DisplayOrder).Select(GetWatchlistMenuItem)));
            Watchlists = wl.ToArray();
        }

        private async Task<MenuItemModel> GetWatchlistMenuItem(Watchlist watchlist)
        {
            // For a watchlist with Id 42 the AutomationId is "miWatchlist_42".
            var watchlistMenuItem = new MenuItemModel { Name = watchlist.Name, AutomationId = string.Format("{0}{1}{2}", MenuItemPrefix, WatchlistAutomationIdPrefix, watchlist.Id) };
            watchlistMenuItem.Items = await GetMarketsMenuItems(watchlist.Items);
            return watchlistMenuItem;
        }

        private async Task<ViewModelBase[]> GetMarketsMenuItems(SolnoTix.Services.DataObjects.ApiClientAccountWatchlistItemDTO[] items)
        {
            // An empty watchlist gets null Items, that is, no submenu.
            if (items.IsEmpty())
            {
                return null;
            }

            var ids = items.Select(e => e.MarketId).ToArray();
            try
            {
                // One request covers every market id in the watchlist.
                var markets = await MarketsService.GetMarketsAsync(ids);
                // Markets follow the items' own DisplayOrder. Items whose market was not returned
                // are dropped.
                var marketItems = items.OrderBy(e => e.DisplayOrder)
                    .Select(e => CreateItem(markets, e))
                    .Where(e => e != null)
                    .ToArray();
                return new ViewModelBase[]
                    {
                        new MenuItemModel(_localizationRegistry) {NameKey = SelectMarketKey, AutomationId = MenuItemPrefix + "Text_SelectMarket", IsSelectable = false},
                        MenuItemModel.CreateSeparator()
                    }
                    .Concat(marketItems)
                    .ToArray();
            }
            catch (Exception ex)
            {
                _logger.Warning(ex);
            }

            return null;
        }

        private ViewModelBase CreateItem(Dictionary<int, SolnoTix.Services.DataObjects.ApiMarketInformationDTO> markets, SolnoTix.Services.DataObjects.ApiClientAccountWatchlistItemDTO i)
        {
            // A market id missing from the returned dictionary is logged at Info level and
            // skipped. For a found market with MarketId 7, the item's CommandParameter is 7 and
            // its AutomationId is "miMarket_7".
            var market = markets.GetValueOrDefault(i.MarketId);
            if (market == null)
            {
                _logger.Info("Dead market {0} in watchlist {1}", i.MarketId, i.WatchlistId);
                return null;
            }

            return new MenuItemModel { Name = market.Name, CommandParameter = market.MarketId, AutomationId = string.Format("{0}{1}{2}", MenuItemPrefix, MarketAutomationIdPrefix, market.MarketId) };
        }
    }
}
