using System;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Extensions;
using IxneDor.Helpers;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Interfaces;
using IxneDor.Interfaces;
using SolnoTix.Interfaces;
using SolnoTix.Services;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Info;
using SolnoTix.Services.Performance;
using SolnoTix.Services.TradingAdvisor;
using SolnoTix.TerminalModule.Business;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using Microsoft.Practices.Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Lists.Orders
{
	/// <summary>
	/// View model for <see cref="AdvisorTradeHistoryListView"/> view
	/// </summary>
	public class AdvisorTradeHistoryListViewModel : TradeHistoryListViewModel
	{
		/// <summary>
		/// Static lambda for initialize property name string.
		/// </summary>
		private static readonly string SelectedAccountPropertyName;

		/// <summary>
		/// Backing field for <see cref="SelectedAccount"/> property
		/// </summary>
		private TradingAccount _selectedAccount;

		/// <summary>
		/// Account of the logged on advisor
		/// </summary>
		private readonly TradingAccount _masterAccount;

		/// <summary>
		/// Static initializer
		/// </summary>
		static AdvisorTradeHistoryListViewModel()
		{
			SelectedAccountPropertyName = PropertyName.For<AdvisorTradeHistoryListViewModel>(p => p.SelectedAccount);
		}

		public AdvisorTradeHistoryListViewModel(
			IMarketsService marketsService,
			IEventAggregator eventAggregator,
			ILocalizationRegistry localizationRegistry,
			ISessionManager sessionManager,
			IQueueFacade queueFacade,
			IDataFormatter dataFormatter,
			IInteractionService interactionService,
			IUrlService urlService,
			ITerminalViewModelFactory serverDependetModelFactory,
			IPropertyRegistry propertyRegistry,
			ITradingAdvisorService tradingAdvisorService,
			IPerformanceService performanceService)
			:
			base(
			marketsService,
			eventAggregator,
			localizationRegistry,
			sessionManager,
			queueFacade,
			dataFormatter,
			interactionService,
			urlService,
			serverDependetModelFactory,
			propertyRegistry,
			performanceService
			)
		{
			// The master entry is a new object built from the session, not the session's own
			// account, because reference equality with it decides the default path in GetOrders
			// and FilterOrders.
			_masterAccount = new TradingAccount()
			{
				TradingAccountId = sessionManager.ActiveTradingAccount.TradingAccountId,
				TradingAccountCode = sessionManager.ActiveTradingAccount.TradingAccountCode,
				TradingAccountName = sessionManager.ActiveClientAccount.LogonUserName,
			};

			// The master account is always the first entry, ahead of the managed accounts, so an
			// empty managed list still leaves one selectable account.
			Accounts = new ObservableCollectionEx<TradingAccount>()
			{
				_masterAccount
			};

			Accounts.AddRange(tradingAdvisorService.GetManagedAccounts());
			// Selecting the master account here triggers FillData through the SelectedAccount
			// setter during construction.
			SelectedAccount = _masterAccount;
		}

		/// <summary>
		/// Get selected account
		/// </summary>
		public TradingAccount SelectedAccount
		{
			get { return _selectedAccount; }
			set
			{
				// Every change of account reloads the list through FillData.
				Set(ref _selectedAccount, value, FillData, SelectedAccountPropertyName);
			}
		}

		/// <summary>
		/// Get available accounts
		/// </summary>
		public ObservableCollectionEx<TradingAccount> Accounts
		{
			get;
			private set;
		}

		/// <summary>
		/// Update all child managed trades from their parent orders and filter them
		/// </summary>
		/// <param name="list">Trade history response</param>
		protected override SolnoTix.Services.DataObjects.ApiTradeHistoryDTO[] GetOrders(SolnoTix.Services.DataObjects.Responses.ListTradeHistoryResponseDTO list)
		{
			//if master account use default implementation
			if (SelectedAccount == _masterAccount)
			{
				return base.GetOrders(list);
			}

			// Supplemental open orders are merged in so their managed trades appear in a client's
			// history too.
			var orders = list.TradeHistory.Concat(list.SupplementalOpenOrders).ToArray();
			// Each managed trade is first updated from its parent order; this must happen before
			// filtering, because the filter returns only the managed trades and drops the parents.
			orders.ForEach(o => Array.ForEach(o.ManagedTrades, m => m.Update(o)));
			return FilterOrders(orders);
		}

		/// <summary>
		/// Flatten all child managed trade to target trade objects
		/// </summary>
		/// <param name="orders">Orders to filter</param>
		protected override SolnoTix.Services.DataObjects.ApiTradeHistoryDTO[] FilterOrders(SolnoTix.Services.DataObjects.ApiTradeHistoryDTO[] orders)
		{
			//if master account use default implementation
			if (SelectedAccount == _masterAccount)
			{
				return base.FilterOrders(orders);
			}

			// For a client account the rows are the client's share of each order: one row per
			// managed trade whose account id matches, and orders without such a trade contribute
			// nothing.
			return orders
				.SelectMany(o => o.ManagedTrades)
				.Where(m => m.TradingAccountId == SelectedAccount.TradingAccountId)
				.Cast<SolnoTix.Services.DataObjects.ApiTradeHistoryDTO>()
				.ToArray();
		}

		/// <summary>
		/// Get module state
		/// </summary>
		/// <param name="action">Specify type of state we should return</param>
		/// <returns>State</returns>
		public override TradeHistoryState GetCurrentState(GetStateAction action)
		{
			// A null selection is saved as 0 so the state always holds a numeric id.
			State.SelectedAccountId = SelectedAccount == null ? 0 : SelectedAccount.TradingAccountId;
			return base.GetCurrentState(action);
		}

		/// <summary>
		/// This event is called when the state of module is changed
		/// </summary>
		protected override void OnStateChanged()
		{
			// The base restores State first; the saved account is then looked up among the current
			// accounts and, if it is no longer listed, the current selection is kept.
			base.OnStateChanged();
			var initialAccount = Accounts.FirstOrDefault(a => a.TradingAccountId == State.SelectedAccountId);
			if (initialAccount != null)
			{
				SelectedAccount = initialAccount;
			}
		}
	}
}
