/*
 * Drives one market-level row in the open positions list that stands for all open positions in a
 * single market. SetData takes the market, its positions and price, merges the positions through
 * the trading calculations service, and subscribes to each position's PropertyChanged. UpdateRow
 * and OnPriceChanged then fill the row from the merged position and from sums over the individual
 * positions. BuildItems keeps one child row with a PositionDataSource per position, keyed by order
 * id. The close and reverse commands act on every position of the market in one direction, or on a
 * knockout level, and OnClose detaches from the positions.
 */
using System;
using System.ComponentModel;
using System.Linq;
using IxneDor.Collections;
using SolnoTix;
using SolnoTix.Interfaces;
using GALVENO.UI.Commands;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using MarketKnockoutExtensions = SolnoTix.TerminalModule.ViewModels.Helpers.MarketKnockoutExtensions;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Enums;
using IxneDor.Interfaces.Localization;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources
{
	public class MarketDataSource : DataSource, IMarketDataSource
	{
		/// <summary>
		/// Null until SetData is first called; IsBuy, NetSum, Open and the knockout properties
		/// below all read from it.
		/// </summary>
		AmalgamatedPosition _amalgamatedPosition;
		private readonly IPropertyRegistry _propertyRegistry;
		/// <summary>
		/// Positions from the latest SetData, each with OnPositionsPropertyChanged attached; null
		/// again after OnClose.
		/// </summary>
		private OpenPosition[] _positions;
		private readonly ITradingCalculationsService _tradingCalculationsService;
		
		/// <summary>
		/// A null IsBuy disables closing and reversing and selects the amalgamated-rejected close
		/// tooltip.
		/// </summary>
		private bool? IsBuy => _amalgamatedPosition.IsBuy;
		private decimal NetSum => _amalgamatedPosition.NetSum;
		private decimal Open => _amalgamatedPosition.OpenPrice;
		private decimal? KoOpen => _amalgamatedPosition.KnockoutOpenPrice;
		private decimal? KoLevel => _amalgamatedPosition.KnockoutLevel;

		protected IObjectFactory ObjectFactory { get; }

		public bool CanDeal => OrderCommands.CanDeal;

		public MarketDataSource(
			ILocalizationRegistry localizationRegistry,
			IDataFormatter dataFormatter,
			ITradingService tradingService,
			IDataRow row,
			IOrderCommands orderCommands,
			IInstrumentService instrumentService,
			IAlertCommands alertCommands,
			IObjectFactory objectFactory, 
			ITradingCalculationsService tradingCalculationsService, 
			IPropertyRegistry propertyRegistry)
			: base(localizationRegistry, dataFormatter, tradingService, row, orderCommands, instrumentService)
		{
			ObjectFactory = objectFactory;
			_tradingCalculationsService = tradingCalculationsService;
			_propertyRegistry = propertyRegistry;
			// The market row offers no auto-rollover command, so any previous one is cleared.
			row.ChangeAutoRolloverCommand = null;
			row.AlertCommands = alertCommands;
			row.ClosePositionCommand = new DelegateCommandEx(OnClosePositionCommand, CanClosePositionCommandExecute);
			row.ReversePositionCommand = new DelegateCommandEx(OnReversePositionCommand, CanReversePositionCommand).WithKpi(KpiMetric.InvokeAspectCommand, CanInvokeAspectCommand);
		}

		public void SetData(ApiMarketInformationDTO market, OpenPosition[] positions, PriceDTO priceDto)
		{
			// Handlers are detached from the previous array before it is replaced, so old
			// positions stop writing into this row.
			_positions?.ForEach(e => e.PropertyChanged -= OnPositionsPropertyChanged);
			_positions = positions;
			_positions.ForEach(e => e.PropertyChanged += OnPositionsPropertyChanged);
			// Recomputed on every call; the CanExecute checks raised below depend on its IsBuy.
			_amalgamatedPosition = _tradingCalculationsService.AmalgamatePositions(positions, market);
			SetData(market, priceDto);
			// Close and reverse availability depend on IsBuy and market status, which may have
			// changed with the new data.
			Row.ClosePositionCommand.RaiseCanExecuteChanged();
			Row.ReversePositionCommand.RaiseCanExecuteChanged();
		}

		public override void OnClose()
		{
			base.OnClose();
			_positions?.ForEach(e => e.PropertyChanged -= OnPositionsPropertyChanged);
			_positions = null;
		}

		/// <summary>
		/// Recomputes only the aggregate matching the changed property and ignores other
		/// properties; a change in OpenTradeEquity also refreshes Currency, since the currency is
		/// taken from the equity.
		/// </summary>
		private void OnPositionsPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(OpenPosition.OpenTradeEquity))
			{
				Row.OpenTradeEquity = GetOpenTradeEquity();
				Row.Currency = GetCurrency();
			}
			else if (e.PropertyName == nameof(OpenPosition.Margin))
			{
				Row.Margin = GetMargin();
			}
			else if (e.PropertyName == nameof(OpenPosition.PipPointPnl))
			{
				Row.PipPointPnl = GetPipPointPnl();
			}
		}

		/// <summary>
		/// Child rows are refreshed first, then the aggregate fields. Per-order fields such as
		/// ticket, stops, limits, executed date and rollover are cleared because no single value
		/// applies to a group of positions.
		/// </summary>
		public override void UpdateRow()
		{
			Row.Items.Cast<IDataRow>().ForEach(e => e.DataSource.UpdateRow());
			Row.IsExpandable = true;
			Row.IsStopsAndLimitsVisible = false;
			Row.Market = Market;
			if (Market.IsKnockout)
			{
				// The knockout name is built from the first position, so this branch needs at
				// least one position.
				if (MarketKnockoutExtensions.TrySetMarketNameWithKnockoutLevel(Market, _positions[0], out string level))
				{
					Row.MarketName = level;
				}
				// Knockout rows always show the buy label.
				Row.BuySell = GetString(BuyKey);
				Row.OpenKnockoutPrice = KoOpen;
			}
			else
			{
				// NetSum 5 gives Buy, -3 gives Sell and 0 gives "-".
				Row.BuySell = NetSum == decimal.Zero ? "-" : GetString(NetSum > decimal.Zero ? BuyKey : SellKey);
			}
			Row.Open = Open;
			// Amount is shown unsigned; the direction is carried by BuySell.
			Row.Amount = Math.Abs(NetSum);
			UpdateMoneyProperties();
			Row.TicketId = null;
			Row.StopPrompt = null;
			Row.StopValue = null;
			Row.LimitPrompt = null;
			Row.LimitValue = null;
			Row.ExecutedDate = null;
			Row.AutoRolloverValue = null;

			UpdateCloseButtonToolTip();
		}

		protected override void OnPriceChanged()
		{
			UpdateMoneyProperties();
			Row.ClosePositionCommand.RaiseCanExecuteChanged();
		}

		private void UpdateMoneyProperties()
		{
			Row.Currency = GetCurrency();
			// With a knockout level, the current knockout price is computed from Bid on up markets
			// and from Offer otherwise; without a price, both it and CloseValue become null. Other
			// rows use the ordinary close price.
			if (Market.IsKnockout && KoLevel.HasValue)
            {
				Row.CurrentKnockoutPrice = Price != null
					? Calculator.ComputeKnockoutPrice(Market, KoLevel.Value,
						Market.KnockoutInfo.IsUp() ? Price.Bid : Price.Offer)
					: (decimal?)null;

				Row.CloseValue = Row.CurrentKnockoutPrice != null
					? Market.FormattedKnockoutPrice(Row.CurrentKnockoutPrice.Value)
					: null;
			}
			else
			{
				Row.Close = GetClose();
				Row.CloseValue = GetCloseValue();
			}

			Row.OpenTradeEquity = GetOpenTradeEquity();
			Row.Margin = GetMargin();
			Row.PipPointPnl = GetPipPointPnl();
			Row.BreakevenPrice = GetBreakevenPrice();
		}

		/// <summary>
		/// Checks run in priority order: NFA closure disabled, rejected amalgamation, phone-only
		/// market, any other non-normal status; a normal market gets no tooltip.
		/// </summary>
		protected override void UpdateCloseButtonToolTip()
		{
			if (Row.IsNfaClosureDisabled)
			{
				Row.CloseButtonToolTip = null;
			}
			else if (!IsBuy.HasValue)
			{
				Row.CloseButtonToolTip = GetString(AmalgamatedRejectedMessageKey);
			}
			else if (Row.MarketStatus == MarketStatusSummary.PhoneOnly)
			{
				Row.CloseButtonToolTip = GetString(ClosePositionForPhoneOnlyMarketKey);
			}
			else if (Row.MarketStatus != MarketStatusSummary.Normal)
			{
				Row.CloseButtonToolTip = GetString(ClosePositionForClosedMarketKey);
			}
			else
			{
				Row.CloseButtonToolTip = null;
			}
		}

		internal override void BuildItems()
		{
			// Positions are matched to child rows by order id against row id: new ones go through
			// CreateModel and existing ones through UpdateModel.
			Row.Items.Sync(_positions,
				p => p.OrderId,
				p => ((IDataRow)p).RowId,
				CreateModel,
				UpdateModel);
		}

		private void UpdateModel(object model, OpenPosition position)
		{
			((PositionDataSource)((IDataRow)model).DataSource).SetData(Market, position, Price);
		}

		/// <summary>
		/// Each child row is created with the position's order id and gets its own position data
		/// source, fed with this row's market and price.
		/// </summary>
		private IDataRow CreateModel(OpenPosition position)
		{
			var row = ObjectFactory.CreateDataRow(position.OrderId);
			ObjectFactory.CreatePositionDataSource(row, true).SetData(Market, position, Price);
			return row;
		}

		/// <summary>
		/// Reversing is never offered for knockout markets.
		/// </summary>
		bool CanReversePositionCommand()
		{
			return !Market.IsKnockout && IsBuy.HasValue && Row.MarketStatus == MarketStatusSummary.Normal;
		}

		/// <summary>
		/// Reverses every position of the market in the amalgamated direction.
		/// </summary>
		void OnReversePositionCommand()
		{
			if (IsBuy.HasValue)
			{
				TradingService.ReverseMarketPositions(Market.MarketId, IsBuy.Value);
			}
		}

		/// <summary>
		/// When a knockout level is known, all positions at that level are closed through the
		/// knockout command with the market's up flag. Otherwise all buy or all sell positions of
		/// the market are closed, according to IsBuy.
		/// </summary>
		void OnClosePositionCommand()
		{
			if (IsBuy == null) return;
			if (KoLevel != null)
			{
				OrderCommands.CloseMarketKoPositionsCommand.Execute(new KoLevelMarketOrdersParameters{
					MarketId = Market.MarketId,
                    KoLevel = KoLevel.Value,
					IsUpMarket = Market.KnockoutInfo.IsUp()
                });
				return;
			}

            if (IsBuy.Value)
			{
				OrderCommands.CloseMarketBuyPositionsCommand.Execute(Market.MarketId);
			}
			else
			{
				OrderCommands.CloseMarketSellPositionsCommand.Execute(Market.MarketId);
			}
		}

		/// <summary>
		/// Dealing permission is checked first; after that a known direction and a normal market
		/// status are both needed.
		/// </summary>
		bool CanClosePositionCommandExecute()
		{
			if (!CanDeal)
			{
				return false;
			}
			return IsBuy.HasValue && Row.MarketStatus == MarketStatusSummary.Normal;
		}

		/// <summary>
		/// Uses the ISO code of the first position whose equity has a non-blank currency; empty
		/// string when there is none.
		/// </summary>
		private string GetCurrency() => _positions?.Where(e => !string.IsNullOrWhiteSpace(e.OpenTradeEquity?.Currency.IsoCode)).Select(e => e.OpenTradeEquity.Currency.IsoCode).FirstOrDefault() ?? string.Empty;

		/// <summary>
		/// Null only when no positions were set; if every equity is null the sum is 0.
		/// </summary>
		private decimal? GetOpenTradeEquity() => _positions?.Where(e => e.OpenTradeEquity != null).Sum(e => e.OpenTradeEquity.Value);

		/// <summary>
		/// Amount-weighted average over the positions that have a value. For example, pnl 2 on
		/// amount 10 and pnl 5 on amount 30 gives (20 + 150) / 40 = 4.25. Knockout JPY markets
		/// divide the result by 100, giving 0.0425. The result is null when no position has a
		/// value.
		/// </summary>
		private decimal? GetPipPointPnl()
		{
			var knockoutJpyDivisor = 100;
			var sumAmount = _positions?.Where(e => e.PipPointPnl != null).Sum(e => e.Amount);
			var avgPipPointPnl = sumAmount == decimal.Zero
				? (decimal?)null
				: _positions?.Where(e => e.PipPointPnl != null).Sum(e => e.PipPointPnl.Value * e.Amount) / sumAmount;
			if (avgPipPointPnl.HasValue && Market.IsKnockout && Market.IsFxJpyMarket) return avgPipPointPnl / knockoutJpyDivisor;
			return avgPipPointPnl;
		}

		/// <summary>
		/// Null only when no positions were set.
		/// </summary>
		private decimal? GetMargin() => _positions?.Sum(e => e.Margin);

		/// <summary>
		/// A net long uses Bid, a net short uses Offer, and a flat net shows the "bid-offer" range.
		/// </summary>
		private string GetCloseValue()
		{
			if (Price == null)
			{
				return null;
			}
			return NetSum != decimal.Zero 
				? FormatPrice(NetSum > decimal.Zero ? Price.Bid : Price.Offer) 
				: $"{FormatPrice(Price.Bid)}-{FormatPrice(Price.Offer)}";
		}

		private decimal? GetClose()
		{
			// A flat net (zero) falls on the Bid side here.
			return Price == null ? (decimal?)null : NetSum >= decimal.Zero ? Price.Bid : Price.Offer;
		}

		/// <summary>
		/// Breakeven is computed only when long and short positions are mixed. Each side's trigger
		/// price is weighted by amount: longs of 10 at 1.10 and 30 at 1.20 average 47 / 40 = 1.175.
		/// The side totals and averages then go to the trading calculations service. Any exception
		/// is logged as a warning and yields null.
		/// </summary>
		private decimal? GetBreakevenPrice()
		{
			if (_positions.All(p => p.IsBuy) || _positions.All(p => !p.IsBuy))
			{
				return null;
			}

			try
			{
				var longPositions = _positions.Where(p => p.IsBuy).ToList();
				var shortPositions = _positions.Where(p => !p.IsBuy).ToList();

				var sumBuyAmount = longPositions.Sum(e => e.Amount);
				var sumSellAmount = shortPositions.Sum(e => e.Amount);

				var sumTriggerPriceLongPositions = longPositions.Sum(p => p.TriggerPrice * p.Amount) / sumBuyAmount;
				var sumTriggerPriceShortPositions = shortPositions.Sum(p => p.TriggerPrice * p.Amount) / sumSellAmount;

				return _tradingCalculationsService.CalculateBreakevenPrice(
					sumBuyAmount,
					sumTriggerPriceLongPositions,
					sumSellAmount,
					sumTriggerPriceShortPositions);
			}
			catch (Exception ex)
			{
				Logger.Warning(ex);
				return null;
			}
		}

		/// <summary>
		/// True unless one-click trade mode and OCO trading are both enabled.
		/// </summary>
		private bool CanInvokeAspectCommand()
		{
			return !_propertyRegistry.Properties.GlobalSettings.IsOneClickTradeMode 
				|| !_propertyRegistry.Properties.GlobalSettings.IsOcoTradingEnabled;
		}
	}
}
