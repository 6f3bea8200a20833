/*
 * Keeps an in-memory list of the client's watchlists mirrored from the trading API and publishes
 * WatchlistCollectionChangedEvent after changes. Start subscribes to session and client-account
 * events and Stop removes those subscriptions. Login and account changes load the lists from the
 * server, and an empty server result leads to creating one watchlist with a localized name. Every
 * mutating call first rejects system watchlists, then writes to the server before touching
 * Storage, except Delete, which removes locally first. Subclasses can hook name validation and the
 * loading step through the virtual members.
 */
using IxneDor.Collections;
using IxneDor.Extensions;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using IxneDor.Tasks;
using GALVENO.Services.Core;
using GALVENO.Services.Localization;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Events;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.SessionManagement;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SolnoTix.Services.Markets
{
    public class WatchlistService : RunnableServiceBase, IWatchlistService
    {

        /// <summary>
        /// Message of the InvalidOperationException thrown when a caller tries to add, change or
        /// delete a system watchlist.
        /// </summary>
        private const string MessageTryToChangeSystemWatchlist = "Try to change system watchlist";
        /// <summary>
        /// Localization key for the name given to the watchlist created when the server returns
        /// none.
        /// </summary>
        internal const string NewWatchlistKey = "Watchlists_NewWatchlist";
        private readonly ILocalizationRegistry _localizationRegistry;
        private readonly ITradingApiService _tradingApiService;
        protected IEventAggregator EventAggregator { get; }
        protected List<Watchlist> Storage { get; }

        public WatchlistService(IEventAggregator eventAggregator, ILocalizationRegistry localizationRegistry, ITradingApiService tradingApiService,
            ILogger logger) : base(logger)
        {

            Storage = new List<Watchlist>();

            EventAggregator = eventAggregator;
            _localizationRegistry = localizationRegistry;
            _tradingApiService = tradingApiService;

        }

        /// <summary>
        /// Returns a sorted copy, so callers cannot reorder or modify Storage through it.
        /// </summary>
        public Watchlist[] GetWatchlists() => Storage.OrderBy(item => item.DisplayOrder).ToArray();

        public async Task<int> Add(Watchlist watchlist)
        {

            if (watchlist.IsSystem)
            {
                throw new InvalidOperationException(MessageTryToChangeSystemWatchlist);
            }

            ValidateName(watchlist.Name);

            var result = await _tradingApiService.TradingApiV2.SaveWatchlist(new ApiSaveWatchlistRequestDTO { Watchlist = watchlist.ToDto() });

            // The id comes from the server's save response; the watchlist is cached and announced
            // only after the save call returns.
            watchlist.Id = result.WatchlistId;
            Storage.Add(watchlist);
            NotifyWatchlistChanged();

            return watchlist.Id;

        }

        public Task Rename(Watchlist watchlist, string displayName)
        {

            if (watchlist.IsSystem)
            {
                throw new InvalidOperationException(MessageTryToChangeSystemWatchlist);
            }

            ValidateName(displayName);

            // The name is set on the passed object before the server call, so it stays changed
            // even if Save throws.
            watchlist.Name = displayName;

            return Save(watchlist);

        }

        public Task Save(Watchlist watchlist)
        {

            if (watchlist.IsSystem)
            {
                throw new InvalidOperationException(MessageTryToChangeSystemWatchlist);
            }

            ValidateName(watchlist.Name);


            return SaveAndCache(watchlist);

        }

        private async Task SaveAndCache(Watchlist watchlist)
        {
            // The server call comes first; if it throws, the cached entry is not replaced and no
            // change event is published.
            await _tradingApiService.TradingApiV2.SaveWatchlist(new ApiSaveWatchlistRequestDTO { Watchlist = watchlist.ToDto() });

            // If no cached entry has this id, Remove receives null and the list is unchanged, so
            // the watchlist is simply added.
            var foundInCache = Storage.FirstOrDefault(x => x.Id == watchlist.Id);
            Storage.Remove(foundInCache);
            Storage.Add(watchlist);
            NotifyWatchlistChanged();
        }

        public Task RemoveItem(Watchlist watchlist, int marketId)
        {

            if (watchlist.IsSystem)
            {
                throw new InvalidOperationException(MessageTryToChangeSystemWatchlist);
            }

            // Every item with this market id is dropped, not just the first.
            watchlist.Items = watchlist.Items.Where(p => p.MarketId != marketId).ToArray();

            return Save(watchlist);

        }

        /// <summary>
        /// Each pair gives a watchlist id and whether the market should be in it. First throws
        /// InvalidOperationException when an id is not in Storage.
        /// </summary>
        public Task UpdateMarketWatchlists(Tuple<int, bool>[] watchlist, int marketId)
        {

            var changedList = new List<Watchlist>();

            foreach (var pair in watchlist)
            {

                var item = Storage.First(e => e.Id == pair.Item1);

                if (pair.Item2)
                {
                    // Adds only when the market is absent. The new item's order is one past the
                    // highest; for orders 0, 1 and 4 it gets 5, and an empty list gives null plus
                    // one, so it falls back to 0.
                    if (item.Items.All(e => e.MarketId != marketId))
                    {
                        item.Items = item.Items.Union(new[]
                        {
                            new ApiClientAccountWatchlistItemDTO
                            {
                                MarketId = marketId,
                                WatchlistId = item.Id,
                                DisplayOrder = item.Items.OrderByDescending(e => e.DisplayOrder).FirstOrDefault()?.DisplayOrder + 1 ?? 0
                            }
                        }).ToArray();
                        changedList.Add(item);
                    }
                }

                // Removes only when present, so a list that already matches its requested state is
                // not saved again.
                if (!pair.Item2)
                {
                    if (item.Items.Any(e => e.MarketId == marketId))
                    {
                        item.Items = item.Items.Where(p => p.MarketId != marketId).ToArray();
                        changedList.Add(item);
                    }
                }

            }

            // Only lists that actually changed are saved. The save tasks are started without being
            // awaited, so the returned task completes before the server calls do.
            foreach (var pair in changedList)
            {
                Save(pair);
            }

            return TaskHelper.CompletedTask;

        }

        public Task Delete(int watchlistId)
        {

            // An unknown id is still sent to the server; only a known system watchlist is
            // rejected.
            var watchlist = Storage.FirstOrDefault(x => x.Id == watchlistId);

            if (watchlist != null)
            {

                if (watchlist.IsSystem)
                {
                    throw new InvalidOperationException(MessageTryToChangeSystemWatchlist);
                }

                Storage.Remove(watchlist);

            }

            // ContinueWith runs whatever the outcome of the delete task, so the change event is
            // published even when the server call fails.
            return _tradingApiService
                .TradingApiV2.DeleteWatchlist(watchlistId)
                .ContinueWith(task => NotifyWatchlistChanged());

        }

        public override void Start()
        {

            base.Start();

            EventAggregator
                .GetEvent<SessionStatusChangedEvent>()
                .SubscribeTask(OnSessionStatusChanged, ThreadOption.PublisherThread);

            EventAggregator
                .GetEvent<ClientAccountChangedEvent>()
                .SubscribeTask(OnClientAccountChanged, ThreadOption.PublisherThread);

        }

        public override void Stop()
        {
            base.Stop();
            EventAggregator.GetEvent<SessionStatusChangedEvent>().UnsubscribeTask(OnSessionStatusChanged);
            EventAggregator.GetEvent<ClientAccountChangedEvent>().UnsubscribeTask(OnClientAccountChanged);
        }

        /// <summary>
        /// No checks here; this is the hook that subclasses override to validate names for Add,
        /// Rename and Save.
        /// </summary>
        protected virtual void ValidateName(string name) { }
        protected void NotifyWatchlistChanged() => EventAggregator.GetEvent<WatchlistCollectionChangedEvent>().Publish(EventArgs.Empty);

        private async Task OnClientAccountChanged(EventArgs arg) => await FillData();

        private async Task OnSessionStatusChanged(SessionStatusChangedEventArgs arg)
        {

            switch (arg.NewStatus)
            {
                case SessionStatus.LoggedIn:
                    await FillData();
                    break;
                // Storage is emptied and announced while logout is still in progress, so
                // subscribers see no watchlists.
                case SessionStatus.LogoutInProgress:
                    Clear();
                    NotifyWatchlistChanged();
                    break;
            }

        }

        protected async Task FillData()
        {
            var result = await _tradingApiService.TradingApiV2.GetWatchlists();
            await FillData(result.ClientAccountWatchlists);
        }

        protected virtual async Task FillData(ApiClientAccountWatchlistDTO[] data)
        {

            // An empty server result clears the cache and creates one new watchlist through Add,
            // which saves it, caches it and publishes the change event.
            if (data.IsEmpty())
            {
                Clear();
                await CreateEmptyWatchList();
            }
            else
            {
                Storage.Fill(data.Select(e => new Watchlist(e)));
                NotifyWatchlistChanged();
            }
        }

        private Task CreateEmptyWatchList()
        {
            // The new watchlist gets only a localized name; its id is assigned by the server in
            // Add.
            var watchList = new Watchlist
            {
                Name = LocalizationRegistryHelper.GetString(_localizationRegistry, NewWatchlistKey),
            };
            return Add(watchList);

        }

        private void Clear()
        {
            Storage.Clear();
        }

    }
}
