/*
 * Extends the base watchlist service for the forex brand. It reloads watchlist data when server
 * settings or the display language change, drops account watchlists whose descriptions match
 * reserved names, and appends the factory's system watchlists. It also refuses those reserved
 * names for new watchlists. Start adds three event subscriptions and Stop removes the same three,
 * so a stopped service no longer reacts to these events.
 */
using System.Linq;
using System.Threading.Tasks;
using IxneDor.Collections;
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using IxneDor.Tasks;
using GALVENO.Services;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.SessionManagement;
using Prism.Events;

namespace AT.Brand.Forex.Services
{
    public class ForexWatchlistService : WatchlistService
    {
        /// <summary>
        /// Checked with StringUtility.ContainsText while ignoring case, both when filtering server
        /// data and when validating a new name.
        /// </summary>
        internal static readonly string[] NotValidNames =
        {
            "Mobile Watchlist",
            "Web Watchlist"
        };

        /// <summary>
        /// Passed to ValidateException when a reserved name is chosen.
        /// </summary>
        private const string WatchlistExistsKey = "Watchlist_AlreadyExists";
        private readonly IWatchlistFactory _watchlistFactory;
        private readonly ISession _session;

        public ForexWatchlistService(IEventAggregator eventAggregator,
                                     ILocalizationRegistry localizationRegistry,
                                     ITradingApiService tradingApiService,
                                     IWatchlistFactory watchlistFactory,
                                     ISession session,
                                     ILogger logger)
            : base(eventAggregator, localizationRegistry, tradingApiService, logger)
        {
            _watchlistFactory = watchlistFactory;
            _session = session;
        }

        public override void Start()
        {
            base.Start();
            EventAggregator.GetEvent<SystemWatchlistLoadedEvent>().Subscribe(OnSystemWatchlistLoaded);
            EventAggregator.GetEvent<SolnoTix.Services.Events.ServerSettingsChangedEvent>().SubscribeTask(OnServerSettingsChanged);
            EventAggregator.GetEvent<GALVENO.Services.Localization.LocalizationChangedEvent>().SubscribeTask(OnLocalizationChanged);
        }

        public override void Stop()
        {
            base.Stop();
            EventAggregator.GetEvent<SystemWatchlistLoadedEvent>().Unsubscribe(OnSystemWatchlistLoaded);
            EventAggregator.GetEvent<SolnoTix.Services.Events.ServerSettingsChangedEvent>().UnsubscribeTask(OnServerSettingsChanged);
            EventAggregator.GetEvent<GALVENO.Services.Localization.LocalizationChangedEvent>().UnsubscribeTask(OnLocalizationChanged);
        }

        private async Task OnLocalizationChanged(System.EventArgs arg)
        {
            // Skips the reload unless the session is logged in, so a language change before login
            // does nothing here.
            if (_session.Status != SessionStatus.LoggedIn)
            {
                return;
            }

            await FillData();
        }

        private void OnSystemWatchlistLoaded(SystemWatchlist watchlist)
        {
            // With empty storage nothing is raised; FillData raises the notification itself after
            // it fills storage.
            if (Storage.IsNotEmpty())
            {
                NotifyWatchlistChanged();
            }
        }

        private async Task OnServerSettingsChanged(SolnoTix.Services.Settings.IServerSettings settings)
        {
            // A null settings object causes no reload.
            if (settings == null)
            {
                return;
            }

            await FillData();
        }

        protected override Task FillData(SolnoTix.Services.DataObjects.ApiClientAccountWatchlistDTO[] data)
        {
            var systemWatchlists = _watchlistFactory.GetSystemWatchlists();
            // Example: descriptions "web watchlist" and "FX Majors" leave only "FX Majors",
            // because case is ignored. That item is wrapped as a Watchlist and followed by all
            // system watchlists from the factory.
            var watchlists = data.Where(e => !StringUtility.ContainsText(NotValidNames, e.WatchlistDescription, System.StringComparison.OrdinalIgnoreCase))
                                 .Select(e => new Watchlist(e))
                                 .Concat(systemWatchlists);

            // Storage is filled before the notification so listeners read the new list.
            Storage.Fill(watchlists);
            NotifyWatchlistChanged();
            // All work here is synchronous, so an already completed task is returned.
            return TaskHelper.CompletedTask;
        }

        protected override void ValidateName(string name)
        {
            // Base checks run first. A reserved name is then rejected even when no watchlist by
            // that name exists, and the exception carries the same already-exists key.
            base.ValidateName(name);
            if (StringUtility.ContainsText(NotValidNames, name, System.StringComparison.OrdinalIgnoreCase))
            {
                throw new ValidateException(WatchlistExistsKey);
            }
        }
    }
}
