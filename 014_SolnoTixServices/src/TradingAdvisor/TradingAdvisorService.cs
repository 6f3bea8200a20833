/*
 * Keeps the advisor's managed accounts, their product descriptions and the allocation profiles in
 * memory, and announces changes through Prism events. The accounts timer polls managed clients and
 * replaces the account list via SetManagedAccounts. The margin timer fetches managed-account
 * margins and publishes them. Start and Stop drive both timers and the order-change subscription.
 * Saving or deleting a profile reloads the profiles. Logout clears the caches, and login records
 * the master account from the session.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using IxneDor.Collections;
using IxneDor.Diagnostics;
using IxneDor.Logging;
using GALVENO.Services.Core;
using SolnoTix.Enums;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.Streaming.Events;
using Prism.Events;

namespace SolnoTix.Services.TradingAdvisor
{
	public class TradingAdvisorService : ServiceBase, ITradingAdvisorService
	{
		private readonly ITradingApiService _tradingApi;
		private readonly IEventAggregator _eventAggregator;
		private readonly ISession _session;
		private const int MarginInterval = 60*1000;
		private readonly ITimer _marginTimer;
		private const int AccountsInterval = 300 * 1000;
		private readonly ITimer _accountsTimer;

		/// <summary>
		/// Starting empty rather than null lets the getters and CanTrade work before the first
		/// load.
		/// </summary>
		private string[] _productTypes = ArrayUtility<string>.Empty;
		private Profile[] _profiles = ArrayUtility<Profile>.Empty;
		private TradingAccount[] _tradingAccounts = ArrayUtility<TradingAccount>.Empty;

		public TradingAdvisorService(IEventAggregator eventAggregator, ISession session, ITimer marginTimer, ITimer accountsTimer, ITradingApiService tradingApi, ILogger logger)
			: base(logger)
		{
			_eventAggregator = eventAggregator;
			_session = session;
			_marginTimer = marginTimer;
			_accountsTimer = accountsTimer;
			_tradingApi = tradingApi;
			_marginTimer.Init(MarginInterval, 0, OnMarginTimer);
			_accountsTimer.Init(AccountsInterval, 0, OnAccountsTimer);

			// Subscribed in the constructor rather than in Start, so login and logout are handled
			// even while the timers are stopped.
			_eventAggregator.GetEvent<Events.SessionStatusChangedEvent>().Subscribe(OnSessionStatusChanged);
		}

		public TradingAccount[] GetManagedAccounts()
		{
			// Returns a copy, so callers cannot change the cache. GetProductTypes and GetProfiles,
			// by contrast, return the cached arrays themselves.
			return _tradingAccounts.ToArray();
		}

		public TradingAccount MasterTradingAccount { get; private set; }

		public void SetManagedAccounts(GetManagedClientsResponseDTO dto)
		{
			// True if any incoming account id is not already cached. On the first poll against an
			// empty cache, any account makes it true.
			var publishLog = dto.ManagedClients.SelectMany(m => m.TradingAccounts).Any(a => _tradingAccounts.All(ac => ac.TradingAccountId != a.TradingAccountId));

			// The whole list is replaced. Each account is tagged with the ClientAccountId of the
			// client it came under.
			_tradingAccounts =
				dto.ManagedClients.SelectMany(e => e.TradingAccounts, (m, a) => new TradingAccount(a, m.ClientAccountId)).
					ToArray();

			// One entry per distinct description, so accounts with the same product share a single
			// entry.
			_productTypes = _tradingAccounts.Select(o => o.ProductDescription).Distinct().ToArray();

			_eventAggregator.GetEvent<Events.ManagedAccountsUpdatedEvent>().Publish(GetManagedAccounts());

			// New accounts restart the margin timer so that their margins are fetched.
			if (publishLog)
			{
				_marginTimer.Start();
			}
		}

		public TradingAccount GetManagedAccount(int id)
		{
			// Returns null when no cached account has that id.
			return _tradingAccounts.FirstOrDefault(a => a.TradingAccountId == id);
		}

		public void Start()
		{
			_accountsTimer.Start();
			_eventAggregator.GetEvent<OrderChangedEvent>().Subscribe(OnOrderChanged);
			_marginTimer.Start();
		}

		public void Stop()
		{
			_accountsTimer.Stop();
			_eventAggregator.GetEvent<OrderChangedEvent>().Unsubscribe(OnOrderChanged);
			_marginTimer.Stop();
		}

		public string[] GetProductTypes()
		{
			return _productTypes;
		}

		public bool CanTrade(ProductType? accountType)
		{
			// Sessions that are not advisor sessions may always trade.
			if (!_session.IsTradingAdvisorAccount)
			{
				return true;
			}

			// With a type given, a profile of that product type is needed; otherwise any profile
			// will do. With no profiles loaded, the result is false.
			return accountType.HasValue ? _profiles.Any(p => p.ProductType == accountType) : _profiles.Any();
		}

		public Task DeleteProfile(int id)
		{
			// Profiles are reloaded once the delete finishes, even if it failed. Awaiting the
			// original task afterwards then passes its fault on to the caller.
			return _tradingApi.DeleteProfile(id).ContinueWith(async task => { await LoadProfiles(); await task; }).Unwrap();
		}

		public Task SaveProfile(Profile profile)
		{
			// Each allocated account becomes a request entry. A null Id is sent for entries built
			// from a plain account.
			var entries = profile.AllocatedAccounts.Select(e => new AllocationTradingAccountDTO
			{
				Id = e.Id,
				TradingAccountId = e.TradingAccountId,
				RiskMultiplier = e.RiskMultiplier,
				AllocationRatio = e.AllocationRatio
			}).ToArray();

			var dto = new SaveProfileRequestDTO()
			{
				Id = profile.Id,
				TradingAccountId = profile.TradingAccountId,
				Name = profile.Name,
				TypeId = (int)profile.ProfileType,
				IsDefault = profile.IsDefault,
				Entries = entries
			};

			// Same pattern as DeleteProfile: reload first, then surface the outcome of the save.
			return _tradingApi.SaveProfile(dto).ContinueWith(async task => { await LoadProfiles(); await task; }).Unwrap();
		}

		public async Task LoadProfiles()
		{
			// Uses the active trading account id, or null when there is no active account.
			var dto = await _tradingApi.GetExistingProfiles(_session.ActiveTradingAccount?.TradingAccountId);
			var profiles = new System.Collections.Generic.List<Profile>();
			if (dto?.AllocationProfiles != null)
			{
				foreach (var profileDto in dto.AllocationProfiles)
				{
					// A profile is kept only if its owning account belongs to the active client
					// account. That account supplies the profile's product type.
					var account = _session.ActiveClientAccount.TradingAccounts.FirstOrDefault(a => a.TradingAccountId == profileDto.TradingAccountId);
					if (account != null)
					{
						var allocatedAccounts = profileDto.Entries.Select(a => new AllocatedAccount(a)).ToArray();
						profiles.Add(new Profile(profileDto, account.AccountType, allocatedAccounts));
					}
				}
			}

			// The cache is replaced even when the response is empty, and the new array is
			// published to listeners.
			_profiles = profiles.ToArray();
			_eventAggregator.GetEvent<Events.ProfilesLoadedEvent>().Publish(_profiles);
		}

		public Profile[] GetProfiles()
		{
			return _profiles;
		}
		
		private void OnSessionStatusChanged(Events.SessionStatusChangedEventArgs args)
		{
			// Logout empties all three caches. MasterTradingAccount is left as it was.
			if (args.NewStatus == SessionManagement.SessionStatus.LoggedOut)
			{
				_profiles = ArrayUtility<Profile>.Empty;
				_tradingAccounts = ArrayUtility<TradingAccount>.Empty;
				_productTypes = ArrayUtility<string>.Empty;
			}

			// TradingHistoryService compares against this instance by reference, so each login
			// creates the object that counts as the master.
			if (args.NewStatus == SessionManagement.SessionStatus.LoggedIn)
			{
				// Set as master account details from Login
				MasterTradingAccount = new TradingAccount
				{
					TradingAccountId = _session.ActiveTradingAccount.TradingAccountId,
					TradingAccountCode = _session.ActiveTradingAccount.TradingAccountCode,
					TradingAccountName = _session.ActiveClientAccount.LogonUserName
				};
			}
		}

		/// <summary>
		/// Because the handler is async void, errors are caught here and passed to OnError, since
		/// no caller could observe them.
		/// </summary>
		private async void OnAccountsTimer()
		{
			try
			{
				var dto = await _tradingApi.GetManagedClients(_session.ActiveTradingAccount?.TradingAccountId);
				SetManagedAccounts(dto);
			}
			catch (Exception e)
			{
				OnError(e);
			}
		}

		/// <summary>
		/// Publishes only the margin list from the response. Errors go to OnError as in the
		/// accounts handler.
		/// </summary>
		private async void OnMarginTimer()
		{
			try
			{
				var dto = await _tradingApi.TradingApiV2.GetManagedClientAccountsMargin();
				_eventAggregator.GetEvent<Portfolio.ManagedAccountMarginChangedEvent>().Publish(dto.ClientAccountsMargin);
			}
			catch (Exception e)
			{
				OnError(e);
			}
		}

		/// <summary>
		/// Any order change starts the margin timer again so that margins are fetched anew.
		/// </summary>
		private void OnOrderChanged(OrderDTO obj)
		{
			_marginTimer.Start();
		}
	}
}
