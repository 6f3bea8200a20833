/*
 * Keeps the chart's list of indicator-triggered orders, lets the user add, edit and remove them
 * through dialogs, and sends a market trade when the linked output crosses an order's trigger
 * value. Recalculate drives this: it checks every order against the current output value, then
 * submits each satisfied order that is not already being sent, with _pendingOrders blocking a
 * second submission. A trade that completes removes the order; one that throws resets it to wait
 * for a new crossing. GetState and RestoreState convert the list to and from saved states. Most
 * list changes raise CollectionChanged; RestoreState and the removal after a trade do not.
 */
#region Directives

using IxneDor.Interfaces.Localization;
using IxneDor.Collections;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Server.Clients;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.Dialogs;
using SolnoTix.TerminalModule.Views.Dialogs;
using SolnoTix.UI.Business.Workspace;
using SolnoTix.UI.Views.Dialogs;
using Prism.Events;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using OrderDirection = SolnoTix.Enums.OrderDirection;

#endregion



namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart
{
	[SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance")]
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	public class IndicatorOrderManager : IIndicatorOrderManager
	{
		#region Properties

		public ITradeTextBuilder TradeTextBuilder { get; set; }

		public InstrumentChartViewModel Model { get; private set; }

		public bool HasOrders { get { return _orders.Count > 0; } }

		#endregion



		#region Fields

		private readonly ISession _session;
		private readonly IPriceProvider _priceProvider;
		private readonly ITradingApiService _tradingApiService;
		private readonly IInteractionService _interactionService;
		private readonly IPropertyRegistry _propertyRegistry;
		private readonly ILocalizationRegistry _localizationRegistry;
		private readonly IEventAggregator _eventAggregator;
		private readonly System.Collections.Generic.List<IndicatorOrder> _orders = new System.Collections.Generic.List<IndicatorOrder>();
		/// <summary>
		/// An order enters this set just before SubmitPendingOrder starts and leaves it in that
		/// method's finally block.
		/// </summary>
		private readonly System.Collections.Generic.HashSet<IndicatorOrder> _pendingOrders = new System.Collections.Generic.HashSet<IndicatorOrder>();

		#endregion



		#region Constructor

		public IndicatorOrderManager
		(
			ISession session,
			IPriceProvider priceProvider,
			ITradingApiService tradingApiService,
			IInteractionService interactionService,
			IPropertyRegistry propertyRegistry,
			ILocalizationRegistry localizationRegistry,
			IEventAggregator eventAggregator,
			InstrumentChartViewModel parentModel
		)
		{
			Model = parentModel;
			_session = session;
			_priceProvider = priceProvider;
			_tradingApiService = tradingApiService;
			_interactionService = interactionService;
			_propertyRegistry = propertyRegistry;
			_localizationRegistry = localizationRegistry;
			_eventAggregator = eventAggregator;
		}

		#endregion



		#region Events

		public event EventHandler CollectionChanged;

		#endregion



		#region Methods

		public System.Collections.Generic.IEnumerable<string> OrderOwnersList()
		{
			// Uses TradeTextBuilder, which this class never assigns, so the owner sets it; orders
			// on the same indicator yield one name.
			return _orders.Select(o => TradeTextBuilder.GetIndicatorName(o.Indicator)).Distinct();
		}

		public IndicatorOrder[] ListAll()
		{
			// A copy, so callers cannot change the manager's list through it.
			return _orders.ToArray();
		}

		public IndicatorOrderState[] GetState()
		{
			return _orders.Select(order => order.BuildState()).ToArray();
		}

		public void RestoreState(IndicatorOrderState[] states)
		{
			if (states == null)
			{
				return;
			}

			// Each state is linked to the indicator the runner returns for its IndicatorId; states
			// whose indicator the runner does not return are dropped, so their orders are lost on
			// restore.
			var indicators = states
				.Select(state => new IndicatorOrder(state, Model.IndicatorRunner.Get(state.IndicatorId)))
				.Where(e => e.Indicator != null).ToArray();

			_orders.Fill(indicators);
		}

		public void Recalculate()
		{
			// Every order is checked first, so each one gets its reading even when none fires.
			foreach (var order in _orders)
			{
				EvaluateCondition(order);
			}

			// Nothing fired: no submission and no CollectionChanged.
			if (_orders.All(p => !p.IsConditionSatisfied))
			{
				return;
			}

			// The && order means Add runs only for satisfied orders; Add returns false for an
			// order already in the set, so an order still being sent from an earlier call is
			// skipped.
			var tasks = _orders
				.Where(p => p.IsConditionSatisfied && _pendingOrders.Add(p))
				.Select(p => SubmitPendingOrder(p))
				.ToArray();

			// The combined task is not awaited, so Recalculate returns while trades may still be
			// running; each task handles its own failure.
			Task.WhenAll(tasks);

			// Raised before the trades finish, so listeners may still see orders that a trade will
			// remove.
			OnCollectionChanged();
		}

		public bool HasAssociatedOrders(Guid indicatorId)
		{
			return _orders.Any(p => p.IndicatorId == indicatorId);
		}

		public void RemoveAssociatedOrders(IIndicatorAdapter indicatorAdapter)
		{
			// The matches are copied to an array first, because removing from a list while
			// enumerating it throws.
			Array.ForEach(
				_orders.Where(p => p.IndicatorId == indicatorAdapter.Id).ToArray(),
				p => _orders.Remove(p));

			OnCollectionChanged();
		}

		public void UpdateAssociatedOrders(IIndicatorAdapter indicatorAdapter)
		{
			var orders = _orders
				.Where(p => p.IndicatorId == indicatorAdapter.Id).ToArray();

			foreach (var order in orders)
			{
				// An order whose output property no longer exists on the adapter keeps its old
				// Indicator and Output.
				var output = indicatorAdapter.Outputs.FirstOrDefault(p => p.PropertyName == order.OutputPropertyName);
				if (output != null)
				{
					order.Indicator = indicatorAdapter;
					order.Output = output;
					// Cleared so the next reading of the changed indicator is only recorded, not
					// compared with a value from before the change.
					order.PrevValue = null;
				}
			}
		}

		public void ChangeTriggerValue(Guid orderId, decimal? newValue)
		{
			var order = _orders.FirstOrDefault(p => p.Id == orderId);
			if (order == null)
			{
				return;
			}

			var dialogViewModel =
				new ChangeIndicatorOrderTriggerValueViewModel(
															Model.Market.PriceDecimalPlaces,
															_localizationRegistry,
															_eventAggregator);

			// The dialog opens with the proposed value, or the current trigger when none is given.
			dialogViewModel.TriggerValue = newValue ?? order.TriggerValue;

			_interactionService.ShowDialog<ChangeIndicatorOrderTriggerValueView>(dialogViewModel);
			// A null result counts as cancel, leaving the trigger unchanged.
			if (!dialogViewModel.DialogResult.GetValueOrDefault())
			{
				return;
			}

			// A null trigger from the dialog becomes 0.
			order.TriggerValue = dialogViewModel.TriggerValue.GetValueOrDefault();
		}

		public void Remove(Guid orderId)
		{
			var order = _orders.FirstOrDefault(p => p.Id == orderId);
			if (order != null)
			{
				_orders.Remove(order);
			}

			// Raised even when no order has the id.
			OnCollectionChanged();
		}

		public void RemoveAll()
		{
			_orders.Clear();
			OnCollectionChanged();
		}

		public void AddOrder(bool isBuy, decimal triggerValue, Guid frameId)
		{
			// First ask to confirm trading
			if (_propertyRegistry.Properties.GlobalSettings.IsIndicatorDisclaimer)
			{
				// The disclaimer is shown only while the global IsIndicatorDisclaimer setting is
				// on; a null or false answer cancels adding.
				var confirmed =
					_interactionService.ShowDialog<DisclaimerView, IndicatorOrderDisclaimerViewModel>(null);

				if (!confirmed.GetValueOrDefault())
				{
					return;
				}
			}

			// Get possible indicators for orders
			var indicators = Model.Objects
				.OfType<IndicatorObject>()
				.Where(e => (e.FrameId == frameId && e.Adapter.Outputs.Any()))
				.Select(e => e.Adapter).ToArray();

			// Candidates are the adapters of indicator objects on frameId that have at least one
			// output; the side and trigger passed in are only initial values.
			var result = _interactionService.ShowDialogEx<IndicatorOrderView, IndicatorOrderViewModel>
				(
					e => e.Initialize(Model.InstrumentViewModel, isBuy, triggerValue, indicators)
				);

			if (!result.DialogResult.GetValueOrDefault())
			{
				return;
			}

			// Null amount or trigger become 0, and the side is taken from the dialog, so it may
			// differ from isBuy.
			var order = new IndicatorOrder
			{
				Amount = result.Amount.GetValueOrDefault(),
				OutputPropertyName = result.SelectedOutput.PropertyName,
				TriggerValue = result.TriggerValue.GetValueOrDefault(),
				IndicatorId = result.SelectedIndicator.Id,
				IsBuy = result.IsBuy,
				Indicator = result.SelectedIndicator,
				Output = result.SelectedOutput
			};

			_orders.Add(order);
			OnCollectionChanged();
		}

		private void EvaluateCondition(IndicatorOrder order)
		{
			// Looks the indicator up in the runner by id instead of using order.Indicator, so an
			// order whose indicator the runner no longer returns is skipped.
			var algo = Model.IndicatorRunner.Get(order.IndicatorId);
			if (algo == null)
			{
				return;
			}

			var output = algo.Outputs.FirstOrDefault(p => p.PropertyName == order.OutputPropertyName);
			if (output == null)
			{
				return;
			}

			// The value at index 0 of the output series is compared; NaN leaves the order
			// untouched.
			var curValue = output.Series[0];

			if (double.IsNaN(curValue))
			{
				return;
			}

			// PrevValue is set only while it is empty, so later checks compare against the first
			// valid reading since it was last cleared.
			if (!order.PrevValue.HasValue)
			{
				order.PrevValue = curValue;
				return;
			}

			var triggerValue = (double)order.TriggerValue;
			var prevValue = order.PrevValue.Value;

			// Strict downward crossing: with trigger 100, a previous value of 101 and a current
			// value of 99 fire; a value equal to 100 fails both tests.
			if ((prevValue > triggerValue) && (triggerValue > curValue))
			{
				// IsConditionSatisfied is reset only when sending the order fails, so an order
				// stays satisfied until SubmitOrder removes it.
				order.IsConditionSatisfied = true;
				return;
			}

			// Strict upward crossing, for example a previous value of 99, trigger 100 and current
			// value 101.
			if ((prevValue < triggerValue) && (triggerValue < curValue))
			{
				order.IsConditionSatisfied = true;
			}
		}

		private async Task SubmitOrder(IndicatorOrder indicatorOrder)
		{
			// Without a price, no trade is sent and no exception is thrown; the order stays in the
			// list and stays satisfied, so the next Recalculate sends it again.
			var price = _priceProvider.GetPrice(Model.MarketId);
			if (price == null)
			{
				return;
			}

			var tradingInfo = new NewTradeOrderRequestDTO
			{
				MarketId = Model.MarketId,
				Quantity = indicatorOrder.Amount,
				TradingAccountId = _session.GetAccountId(Model.Instrument),
				OriginInfo = new OriginInfo(Origin.TradingSystem, false),
				AutoRollover = GetAutoRollover()
			};

			tradingInfo.Direction = indicatorOrder.IsBuy ? OrderDirection.Buy : OrderDirection.Sell;
			tradingInfo.OfferPrice = price.Offer;
			tradingInfo.BidPrice = price.Bid;
			tradingInfo.IfDone = new GatewayIfDoneDTO[0];
			tradingInfo.IsDmaMarket = Model.Market.IsDMA;

			tradingInfo.AuditId = price.AuditId;

			// If Trade throws, the removal below is skipped and SubmitPendingOrder resets the
			// order.
			await _tradingApiService.Trade(tradingInfo);

			// Removed once Trade completes without throwing, whatever its response says.
			_orders.Remove(indicatorOrder);
		}

		private async Task SubmitPendingOrder(IndicatorOrder indicatorOrder)
		{
			try
			{
				await SubmitOrder(indicatorOrder);
			}
			catch (Exception ex)
			{
				// A failed order waits for a new crossing instead of being sent again at once: the
				// next check only records a value, as PrevValue is cleared.
				indicatorOrder.IsConditionSatisfied = false;
				indicatorOrder.PrevValue = null;
				System.Diagnostics.Trace.TraceError(ex.ToString());
			}
			finally
			{
				_pendingOrders.Remove(indicatorOrder);
			}
		}

		private bool GetAutoRollover()
		{
			// Rollover is requested only when the instrument allows it and the global setting is
			// on.
			return Model.Instrument.AllowRollover
				   && _propertyRegistry.Properties.GlobalSettings.MarketSettings.AutoRollover;
		}

		private void OnCollectionChanged()
		{
			// The handler is copied so an unsubscribe between the check and the call cannot leave
			// it null.
			var copy = CollectionChanged;
			if (copy != null)
			{
				copy(this, EventArgs.Empty);
			}
		}

		#endregion
	}
}
