/*
 * Shows the current price subscriptions and refills them from the subscription service about once
 * a second. Each refill looks up the subscribed markets, joins them with the subscriptions, and
 * replaces the whole list on the dispatcher.
 */
using System;
using System.Linq;
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Markets;
using Prism.Events;
using System.Threading;
using GALVENO.Services;
using SolnoTix.Services.Markets.PriceSubscription;
using SolnoTix.Services;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Markets
{
    public class MarketSubscriptionListViewModel : ListViewModel<MarketSubscriptionDataRow>
    {
        private readonly IMarketsService _marketsService;
        private readonly IPriceSubscriptionService _priceSubscriptionManager;
        private SubscriptionInfo[] _subscriptions;
        private int[] _ids;
        private readonly Timer _timer;
        private readonly IDispatcher _dispatcher;

        public MarketSubscriptionListViewModel(ILocalizationRegistry localizationRegistry, IEventAggregator aggregator, IMarketsService marketsService, IDispatcher dispatcher,
            IPriceSubscriptionService priceSubscriptionManager) : base(localizationRegistry, aggregator)
        {
            _marketsService = marketsService;
            _dispatcher = dispatcher;
            _priceSubscriptionManager = priceSubscriptionManager;
            FillList();
            // The first refresh comes 5 seconds after construction and then every second on a
            // thread-pool thread; the constructor has already filled the list once.
            _timer = new Timer(OnTimer);
            _timer.Change(new TimeSpan(0, 0, 5), new TimeSpan(0, 0, 1));
        }


        public override void OnClose()
        {
            base.OnClose();
            // Disposing the timer stops further refreshes.
            _timer.Dispose();
        }

        
        private void OnTimer(object state)
        {
            FillList();
        }

        /// <summary>
        /// Neither caller awaits this method, so a new tick can start another refill while an
        /// earlier one is still waiting for market data.
        /// </summary>
        private async void FillList()
        {
           var subscriptions = this._priceSubscriptionManager.GetSubscriptions();
           // Market details are requested for the ids in this snapshot of subscriptions.
           var markets = await _marketsService.GetMarketsAsync(subscriptions.Select(s => s.MarketId).ToArray());

          // Subscriptions without known market information are dropped by the inner join.
          var items = from m in markets.Values
                                            join sub in subscriptions.OrderBy(s => s.MarketId) on m.MarketId equals sub.MarketId
                                            select new MarketSubscriptionDataRow(sub, m);

          // Rows come out in the order of markets.Values. The query is deferred, so it runs when
          // Items.Init enumerates it on the dispatcher.
          _dispatcher.BeginInvoke(() =>
          {
             // The list is cleared and refilled at once so the grid sees a single change rather
             // than one per row.
             Items.Init(items);
          });
        }
    }
}
