/*
 * Shows market subscriptions as rows of market id, name and listeners. The constructor fills the
 * list once, then a System.Threading.Timer refills it for the first time after 5 seconds and every
 * 2 seconds after that. OnClose disposes the timer so no further refills run.
 */
using IxneDor.Helpers;
using IxneDor.Interfaces;
using GALVENO.Services.Localization;
using SolnoTix.UI.ViewModels;
using SolnoTix.Services.Markets;
using Microsoft.Practices.Prism.Events;
using System.Threading;

namespace SolnoTix.TerminalModule.ViewModels.Lists
{
    /// <summary>
    /// One grid row: a market's id, its name and its listeners as display text.
    /// </summary>
    public class MarketSubscriptionDataRow : GALVENO.UI.ViewModels.ViewModelBase
    {
        public int MarketId { get; set; }
        public string MarketName { get; set; }
        public string Listeners { get; set; }
    }

    public partial class MarketSubscriptionListViewModel : ListViewModel<MarketSubscriptionDataRow, NewsListViewModelState>
    {
        private readonly IMarketsService _marketsService;
        private SubscriptionInfo[] _subscriptions;
        private int[] _ids;
        private readonly Timer _timer;
        private readonly IDispatcher _dispatcher;

        protected override string TitleResourceKey
        {
            get { return "Resources.MainMenu_MarketSubscriptions"; }
        }

        public override string GridId
        {
            get { return "MarketSubscriptionListViewModel"; }
        }

        public MarketSubscriptionListViewModel(
            ILocalizationRegistry localizationRegistry, 
            IEventAggregator aggregator,
            IMarketsService marketsService,
            IDispatcher dispatcher)
            : base(localizationRegistry, aggregator)
        {
            _marketsService = marketsService;
            _dispatcher = dispatcher;
            FillList();
            _timer = new Timer(OnTimer);
            // Due time 5 seconds, period 2 seconds; the callback runs on a thread-pool thread, not
            // the UI thread.
            _timer.Change(new System.TimeSpan(0, 0, 5), new System.TimeSpan(0, 0, 2));
        }

        public override void OnClose()
        {
            base.OnClose();
            // Disposing stops further timer callbacks; a callback already in progress may still
            // complete after this point.
            _timer.Dispose();
        }

        private void OnTimer(object state)
        {
            FillList();
        }
    }
}
