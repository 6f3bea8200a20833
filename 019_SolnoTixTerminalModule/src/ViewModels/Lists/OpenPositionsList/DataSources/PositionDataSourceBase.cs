/*
 * Fills one row of the open-positions list from a position, its market and the latest price, and
 * keeps that row up to date. SetData attaches the row to a position by subscribing to its
 * PropertyChanged, chooses whether to offer the auto-rollover command, and then passes the market
 * and price to the base overload. UpdateRow copies every displayed field into Row, while the
 * position's change events refresh only equity, margin and pip/point P&L, and OnPriceChanged
 * refreshes only the close values and close-command states. On knockout markets, prices are
 * converted through the knockout level before display. Subclasses supply the attached orders,
 * expandability and child items, and OnClose detaches the position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using SolnoTix;
using SolnoTix.Interfaces;
using GALVENO.UI.Commands;
using SolnoTix.Services.Analytics;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.Business.Analytics;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.Business.Storage.Settings;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using Calculator = SolnoTix.Calculator;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources
{
	public abstract class PositionDataSourceBase<T> : DataSource, IPositionDataSourceBase<T> where T : OpenPositionBase
	{
		private const string AutoRolloverYesKey = "OpenPositions_AutoRolloverColumn_Yes";
		private const string AutoRolloverNoKey = "OpenPositions_AutoRolloverColumn_No";
		private const string ClosePositionForNfaKey = "OpenPositions_ClosePositionForNfaClosure";

		/// <summary>
		/// Built once in the constructor and placed on the row by SetData only for markets that
		/// allow rollover and are not knockout markets.
		/// </summary>
		private readonly IAsyncCommand _changeAutoRolloverCommand;

		protected T Position { get; set; }

		protected ITerminalSettingsService SettingsService { get; }

		private IPortfolioService PortfolioService { get; }

		public bool ShowStopLimit { get; set; } = true;

		/// <summary>
		/// Assigned only in UpdateRow's knockout branch; the stop and limit text builders use it to
		/// convert order prices into knockout prices.
		/// </summary>
		public decimal? KnockoutLevel { get; set; }

		protected PositionDataSourceBase(ILocalizationRegistry localizationRegistry, IDataFormatter dataFormatter, ITradingService tradingService,
			ITerminalSettingsService settingsService, IDataRow row, IOrderCommands orderCommands, IInstrumentService instrumentService,
			IPortfolioService portfolioService)
			: base(localizationRegistry, dataFormatter, tradingService, row, orderCommands, instrumentService)
		{
			PortfolioService = portfolioService;
			SettingsService = settingsService;

			// Whether the command can run depends only on OrderCommands.CanDeal, not on whether a
			// position is set.
			_changeAutoRolloverCommand = new AsyncCommand(OnChangeAutoRollover, () => OrderCommands.CanDeal);
			Row.EditPositionCommand = new DelegateCommandEx(OnEditPositionCommand, CanEditPositionCommand)
				.WithAnalytics(new DealTicketOpenAnalytics(Origin.ReTradeFromOpenPositions));
			Row.RemoveAllAttachedOrdersCommand = new DelegateCommandEx(OnRemoveAllAttachedOrdersCommand, CanRemoveAllAttachedOrders);
		}

		public override void OnClose()
		{
			base.OnClose();
			// OnClose can run before SetData ever assigned a position, so the unsubscribe is
			// guarded; removing the handler stops the closed data source from reacting to later
			// changes on the position.
			if (Position != null)
			{
				Position.PropertyChanged -= OnPositionPropertyChanged;
			}
			Position = default(T);
		}

		private Task OnChangeAutoRollover()
		{
			return TradingService.ChangeAutoRollover(Position.OrderId);
		}

		private void OnRemoveAllAttachedOrdersCommand()
		{
			TradingService.RemoveAllAttachedOrders(Position.OrderId);
		}

		private bool CanRemoveAllAttachedOrders()
		{
			// True only when dealing is possible, a position is set, and it has if-done entries or
			// associated orders. A position whose only attachment is a lone knockout stop is
			// excluded, so it cannot be stripped by this command.
			return OrderCommands.CanDeal && Position != null && (!Position.IfDone.IsEmpty() || Position.HasAssociatedOrders) && !IsOnlyKoStop(Position.IfDone);
		}

		private bool IsOnlyKoStop(ApiIfDoneDTO[] ifDone)
		{
			// For example, one if-done entry with a knockout stop and no limit gives true; the
			// same entry with a limit added gives false.
			return ifDone.Length == 1 && ifDone[0].Stop != null && ifDone[0].Limit == null && ifDone[0].Stop.IsKnockoutStop;
		}

		private void OnEditPositionCommand()
		{
			OrderCommands.AmendPositionCommand.Execute(Position.OrderId);
		}

		private bool CanEditPositionCommand()
		{
			// Checked first so the amend command is never asked about a cleared position.
			if (!OrderCommands.CanDeal || Position == null)
			{
				return false;
			}

			return OrderCommands.AmendPositionCommand.CanExecute(Position.OrderId);
		}

		public virtual void SetData(ApiMarketInformationDTO market, T position, PriceDTO priceDto)
		{
			// The reference check skips re-subscribing when the same instance is passed again, so
			// the handler is never attached twice. The new position is subscribed before the old
			// one is released.
			if (!ReferenceEquals(Position, position))
			{
				position.PropertyChanged += OnPositionPropertyChanged;
				if (Position != null)
				{
					Position.PropertyChanged -= OnPositionPropertyChanged;
				}

				Position = position;
			}

			// A null command leaves the row with nothing to run for rollover on knockout markets
			// or markets without rollover.
			Row.ChangeAutoRolloverCommand = market.AllowRollover && !market.IsKnockout ? _changeAutoRolloverCommand : null;
			// Re-evaluated here because the position, and so its attached orders, may have just
			// changed.
			Row.RemoveAllAttachedOrdersCommand?.RaiseCanExecuteChanged();

			SetData(market, priceDto);
		}

		private void OnPositionPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Guards against a change event arriving while no position is held.
			if (Position == null)
			{
				return;
			}

			// Each case updates only the row fields tied to that property instead of rebuilding
			// the whole row through UpdateRow.
			switch (e.PropertyName)
			{
				case nameof(Position.OpenTradeEquity):
					Row.OpenTradeEquity = Position.OpenTradeEquity?.Value;
					Row.Currency = Position.OpenTradeEquity?.Currency.IsoCode;
					return;

				case nameof(Position.Margin):
					Row.Margin = Position.Margin;
					return;

				case nameof(Position.PipPointPnl):
					// Values on JPY knockout markets are divided by 100; for example, a P&L of 250
					// is shown as 2.5. UpdateRow applies the same rule.
					Row.PipPointPnl = Market.IsFxJpyMarket && Market.IsKnockout ? Position.PipPointPnl?.Value / 100m : Position.PipPointPnl?.Value;
					return;
			}
		}

		public override void UpdateRow()
		{
			if (Position == null)
			{
				return;
			}

			// Child items are refreshed before the row fields, and the method does nothing while
			// no position is held.
			UpdateChildItems();

			Row.IsNfaClosureDisabled = PortfolioService.IsNfaClosureDisabled(Position.OrderId);

			Row.IsStopsAndLimitsVisible = true;
			Row.AutoRollover = Position.AutoRollover;
			// Empty when the market disallows rollover; otherwise a localized yes or no based on
			// the position's flag.
			Row.AutoRolloverValue = !Market.AllowRollover ? String.Empty : GetString(Position.AutoRollover ? AutoRolloverYesKey : AutoRolloverNoKey);

			Row.IsExpandable = IsExpandable();

			Row.TicketId = Position.TicketId;
			Row.OrderId = Position.OrderId;
			Row.Market = Market;
			// A buy position closes at the bid and a sell position at the offer; with no price
			// yet, Close is null.
			Row.Close = Price != null ? Position.IsBuy ? Price.Bid : Price.Offer : (decimal?)null;

			// The knockout branch needs both a knockout market and a knockout level on the
			// position; otherwise the plain close price is shown.
			if (Market.IsKnockout && Position.KnockoutLevel != null)
			{
				KnockoutLevel = Position.KnockoutLevel.Value;
				// Knockout positions always show the buy label, whatever the position's direction.
				Row.BuySell = GetString(BuyKey);
				Row.MarketName = Market.GetMarketNameWithKnockoutLevel(Position.KnockoutLevel.Value);
				Row.OpenKnockoutPrice = Calculator.ComputeKnockoutPrice(Market, Position.KnockoutLevel.Value, Position.TriggerPrice);
				// The live knockout price uses the bid when the market's knockout info is up and
				// the offer otherwise, then becomes CloseValue.
				Row.CurrentKnockoutPrice = Price != null ? Calculator.ComputeKnockoutPrice(Market, Position.KnockoutLevel.Value, Market.KnockoutInfo.IsUp() ? Price.Bid : Price.Offer) : (decimal?)null;
				Row.CloseValue = Row.CurrentKnockoutPrice != null ? Market.FormattedKnockoutPrice(Row.CurrentKnockoutPrice.Value) : null;
			}
			else
			{
				Row.BuySell = GetString(Position.IsBuy ? BuyKey : SellKey);
				Row.CloseValue = Row.Close != null ? FormatPrice(Row.Close.Value) : null;
			}
			Row.Amount = Position.Amount;
			Row.Open = Position.TriggerPrice;
			Row.ExecutedDate = Position.ExecutedDate;
			Row.Currency = Position.OpenTradeEquity?.Currency.IsoCode;
			Row.OpenTradeEquity = Position.OpenTradeEquity?.Value;
			Row.PipPointPnl = Market.IsFxJpyMarket && Market.IsKnockout ? Position.PipPointPnl?.Value / 100m : Position.PipPointPnl?.Value;
			// Breakeven is always cleared for these rows.
			Row.BreakevenPrice = null;
			Row.Margin = Position.Margin;

			if (ShowStopLimit)
			{
				// GetAttachedOrders is called once for each of the four texts below, so subclasses
				// return the orders anew each time.
				Row.StopPrompt = GetStopPrompt(GetAttachedOrders());
				Row.StopValue = GetStopValue(GetAttachedOrders());

				Row.LimitPrompt = GetLimitPrompt(GetAttachedOrders());
				Row.LimitValue = GetLimitValue(GetAttachedOrders());
			}

			Row.ProfileName = Position.ProfileName;

			// Called last because the tooltip reads IsNfaClosureDisabled and the market status
			// already on the row.
			UpdateCloseButtonToolTip();
		}

		protected void UpdateAttachedOrder(object model, IAttachedOrderDetailsBase order)
		{
			((PositionAttachedOrderViewModel)model).Initialize(Position.StopOrders.Contains(order), Position.Direction == SolnoTix.Enums.OrderDirection.Buy ? SolnoTix.Enums.OrderDirection.Sell : SolnoTix.Enums.OrderDirection.Buy,
				Position.LastChangeDate, order);
		}

		protected PositionAttachedOrderViewModel CreateAttachedOrder(IAttachedOrderDetailsBase order)
		{
			var item = new PositionAttachedOrderViewModel(Market, DataFormatter, LocalizationRegistry);
			UpdateAttachedOrder(item, order);
			return item;
		}

		/// <summary>
		/// Joins the stop prices with ", ". On knockout markets, knockout stops are skipped, and
		/// when a knockout level is known each stop is shown as its knockout price.
		/// </summary>
		private string GetStopValue(IEnumerable<PositionAttachedOrderViewModel> items)
		{
			var sb = new StringBuilder();
			foreach (var order in items.Where(order => order.Stop.HasValue && (this.Market == null || !this.Market.IsKnockout || !order.IsKnockoutStop)))
			{
				if (sb.Length > 0)
				{
					sb.Append(", ");
				}
				if (Market.IsKnockout && KnockoutLevel.HasValue)
				{
					var currentKnockoutPrice = Calculator.ComputeKnockoutPrice(Market, KnockoutLevel.Value, order.Stop.GetValueOrDefault());
					sb.Append(Market.FormattedKnockoutPrice(currentKnockoutPrice));
				}
				else
				{
					sb.Append(order.StopValue);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Same filter as GetStopValue, but each order's description goes on its own line; knockout
		/// markets use the knockout-price variant of the description.
		/// </summary>
		private string GetStopPrompt(IEnumerable<PositionAttachedOrderViewModel> items)
		{
			var sb = new StringBuilder();
			foreach (var order in items.Where(order => order.Stop.HasValue && (this.Market == null || !this.Market.IsKnockout || !order.IsKnockoutStop)))
			{
				if (sb.Length > 0)
				{
					sb.AppendLine();
				}
				if (Market.IsKnockout && KnockoutLevel.HasValue)
				{
					var currentKnockoutPrice = Calculator.ComputeKnockoutPrice(Market, KnockoutLevel.Value, order.Stop.GetValueOrDefault());
					var currentKnockoutPriceStr = Market.FormattedKnockoutPrice(currentKnockoutPrice);
					sb.Append(order.GetKnockoutDescription(currentKnockoutPriceStr));
				}
				else
				{
					sb.Append(order.Description);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Joins limit prices with ", "; no knockout filter applies to limits, only the conversion
		/// to knockout price when a level is known.
		/// </summary>
		private string GetLimitValue(IEnumerable<PositionAttachedOrderViewModel> items)
		{
			var sb = new StringBuilder();
			foreach (var order in items.Where(order => order.Limit.HasValue))
			{
				if (sb.Length > 0)
				{
					sb.Append(", ");
				}
				if (Market.IsKnockout && KnockoutLevel.HasValue)
				{
					var currentKnockoutPrice = Calculator.ComputeKnockoutPrice(Market, KnockoutLevel.Value, order.Limit.GetValueOrDefault());
					sb.Append(Market.FormattedKnockoutPrice(currentKnockoutPrice));
				}
				else
				{
					sb.Append(order.LimitValue);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Puts each limit order's description on its own line, converted to knockout form in the
		/// same way as GetLimitValue.
		/// </summary>
		private string GetLimitPrompt(IEnumerable<PositionAttachedOrderViewModel> items)
		{
			var sb = new StringBuilder();
			foreach (var order in items.Where(p => p.Limit.HasValue))
			{
				if (sb.Length > 0)
				{
					sb.AppendLine();
				}
				if (Market.IsKnockout && KnockoutLevel.HasValue)
				{
					var currentKnockoutPrice = Calculator.ComputeKnockoutPrice(Market, KnockoutLevel.Value, order.Limit.GetValueOrDefault());
					var currentKnockoutPriceStr = Market.FormattedKnockoutPrice(currentKnockoutPrice);
					sb.Append(order.GetKnockoutDescription(currentKnockoutPriceStr));
				}
				else
				{
					sb.Append(order.Description);
				}
			}
			return sb.ToString();
		}

		protected override void OnPriceChanged()
		{
			if (Position == null)
			{
				return;
			}

			// Matches UpdateRow: knockout rows refresh only the live knockout price, and other
			// rows refresh Close from the bid or offer.
			if (Market.IsKnockout && Position.KnockoutLevel != null)
			{
				Row.CurrentKnockoutPrice = Price != null ? Calculator.ComputeKnockoutPrice(Market, Position.KnockoutLevel.Value, Market.KnockoutInfo.IsUp() ? Price.Bid : Price.Offer) : (decimal?)null;
				Row.CloseValue = Row.CurrentKnockoutPrice != null ? Market.FormattedKnockoutPrice(Row.CurrentKnockoutPrice.Value) : null;
			}
			else
			{
				Row.Close = Price != null ? Position.IsBuy ? Price.Bid : Price.Offer : (decimal?)null;
				Row.CloseValue = Row.Close != null ? FormatPrice(Row.Close.Value) : null;
			}

			// Whether the close commands can run may depend on the price, so they are re-queried
			// after each update.
			Row.ClosePositionCommand.RaiseCanExecuteChanged();
			Row.CloseMarketPositionsCommand.RaiseCanExecuteChanged();
		}

		protected override void UpdateCloseButtonToolTip()
		{
			// The NFA message takes precedence over any market-status message.
			if (Row.IsNfaClosureDisabled)
			{
				Row.CloseButtonToolTip = GetString(ClosePositionForNfaKey);
				return;
			}

			switch (Row.MarketStatus)
			{
				case MarketStatusSummary.Normal:
					Row.CloseButtonToolTip = null;
					break;
				case MarketStatusSummary.PhoneOnly:
					Row.CloseButtonToolTip = GetString(ClosePositionForPhoneOnlyMarketKey);
					break;
				// Every status other than Normal and PhoneOnly shows the closed-market tooltip.
				default:
					Row.CloseButtonToolTip = GetString(ClosePositionForClosedMarketKey);
					break;
			}
		}

		/// <summary>
		/// Supplies the orders shown as stop and limit text; each UpdateRow calls it four times.
		/// </summary>
		protected abstract IEnumerable<PositionAttachedOrderViewModel> GetAttachedOrders();
		protected abstract bool IsExpandable();
		/// <summary>
		/// Called at the start of UpdateRow, before the row fields are set.
		/// </summary>
		protected abstract void UpdateChildItems();
	}
}
