/*
 * Builds localized display text for chart balloons: positions, orders, alerts, rates and indicator
 * names. Labels come from localization keys through GetString. Amounts, prices and money go
 * through the current data formatter, and the current localization provider marks prices and money
 * left-to-right. Period names are cached at construction and rebuilt when the localization
 * changes. Indicator names come either from the adapter's name and parameters, or from its format
 * pattern, whose %token% placeholders are filled from parameters and the latest output values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using IxneDor.Collections;
using IxneDor.Core;
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;
using GALVENO.Services.Time;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Interfaces;
using SolnoTix.Algo.Core.Interfaces;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Charts.Services.Interfaces;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Markets;

namespace SolnoTix.UI.Business.Services
{
	public class TradeTextBuilder : LocalizableObject, ITradeTextBuilder
	{
		private const string AmountKey = "Chart_Balloons_Amount";
		private const string DateTimeKey = "Chart_Balloons_DateTime";
		private const string BuyKey = "Chart_Balloons_Direction_Buy";
		private const string SellKey = "Chart_Balloons_Direction_Sell";
		private const string DurationKey = "Chart_Balloons_Expiry";
		private const string TicketIdKey = "Chart_Balloons_OrderId";
		private const string TypeKey = "Chart_Balloons_Type";
		private const string PriceKey = "Chart_Balloons_Price";
		private const string PnlKey = "AccountInfo_OpenTradeEquity";
		private const string AlertKey = "Chart_Balloons_Alert";
		private const string StopOrderKey = "Chart_Balloons_Stop";
		private const string LimitOrderKey = "Chart_Balloons_Limit";
		private const string AssociatedStopKey = "Associated_Stop1";
		private const string AssociatedLimitKey = "Associated_Limit1";
		private const string GuaranteedStopOrderKey = "Chart_Balloons_GuaranteedStop";
		private const string AssociatedTrailingStopOrderKey = "OrderType_AssociatedTrailingStop";
		private const string EntryStopKey = "InstrumentChart_PopupMenu_ConditionalSell_EntryStop";
		private const string EntryLimitKey = "InstrumentChart_PopupMenu_ConditionalSell_EntryLimit";

		/// <summary>
		/// Matches %token% where the token holds no percent sign, or %% with an empty token, which
		/// FindValue turns back into a single "%". Example: "MA(%Period%)" with Period = 14 yields
		/// "MA(14)".
		/// </summary>
		private static readonly Regex FormatPattern = new Regex("%(?<token>[^%]+|)%", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		private readonly IMarketsService _marketsService;

		/// <summary>
		/// Localized period names for GetRateBalloonText, rebuilt on localization change.
		/// </summary>
		private IList<ItemModel<PeriodType>> _domainPeriods;

		/// <summary>
		/// Must be set before GetIndicatorName resolves an output token, because GetLatestValue
		/// reads its decimal precision.
		/// </summary>
		public IDataInspectionProperties Properties { get; set; }

		#region providers

		private readonly IChartTypeService _chartTypeService;
		private readonly ITickService _tickService;
		private readonly IBarService _barService;
		private readonly IPeriodService _periodService;
		private readonly IDataFormatterService _dataFormatterService;
		private readonly IModelTracker _modelTracker;
		private readonly ITemplateService _templateService;
		private readonly ITimeService _timeService;
		private readonly IListItemFactory _listItemFactory;

		/// <summary>
		/// Fetched on each use, so a change of display format applies to the next text built.
		/// </summary>
		private IDataFormatter DataFormatter
		{
			get
			{
				return _dataFormatterService.GetFormatter();
			}
		}

		/// <summary>
		/// Market of the currently tracked model; GetPrice formats every price for it.
		/// </summary>
		private IMarket Market
		{
			get
			{
				return _modelTracker.Model.Market;
			}
		}

		#endregion

		public TradeTextBuilder(
			ILocalizationRegistry localizationRegistry,
			IDataFormatterService dataFormatterService,
			IModelTracker modelTracker,
			IPeriodService periodService,
			IBarService barService,
			ITickService tickService,
			IChartTypeService chartTypeService,
			ITemplateService templateService,
			ITimeService timeService,
			IListItemFactory listItemFactory,
			IMarketsService marketsService) 
			: base(localizationRegistry)
		{
			//DI
			_dataFormatterService = dataFormatterService;
			_modelTracker = modelTracker;
			_periodService = periodService;
			_barService = barService;
			_tickService = tickService;
			_chartTypeService = chartTypeService;
			_templateService = templateService;
			_timeService = timeService;
			_listItemFactory = listItemFactory;
			_marketsService = marketsService;

			// Fills _domainPeriods before any rate balloon text is requested.
			CreateDomainPeriods();
		}

		#region ITradeTextBuilder Members

		/// <summary>
		/// Knockout positions get a KO-prefixed text that always shows the buy label; other
		/// positions show buy or sell. Missing open trade equity is shown as money 0 with an empty
		/// currency, because string.Format renders null as empty.
		/// </summary>
		public string GetPositionText(IPositionDetails position)
		{
			if (position.KnockoutLevel.HasValue)
			{
				// The knockout level is formatted by the market found by the position's market id,
				// not by the tracked model's market.
				var formatKnockoutLevel = _marketsService.GetMarket(position.MarketId)
					.FormatKnockoutLevel(position.KnockoutLevel.Value);
			    return string.Format("KO {0}, {1}, {2}, {3} {4}: {5} {6}",
			        formatKnockoutLevel,
			        GetString(BuyKey),
			        GetAmount(position),
			        GetPrice(position.TriggerPrice),
			        GetString(PnlKey),
			        GetMoney(position.OpenTradeEquity?.Value ?? 0),
			        position.OpenTradeEquity?.Currency.IsoCode);
			}

			return string.Format("{0}, {1}, {2} {3}: {4} {5}",
                GetString(position.IsBuy ? BuyKey : SellKey),
				GetAmount(position),
				GetPrice(position.TriggerPrice),
			    GetString(PnlKey),
			    GetMoney(position.OpenTradeEquity?.Value ?? 0),
            position.OpenTradeEquity?.Currency.IsoCode);
		}

		/// <summary>
		/// Same layout as the other overload but without equity; the knockout level is formatted by
		/// the position's own market.
		/// </summary>
		public string GetPositionText(SolnoTix.Charts.ChartObjects.Implementations.Trading.AmalgamatePositionDetails position)
		{
			if (position.KnockoutLevel.HasValue)
			{
				var formatKnockoutLevel = position.Market.FormatKnockoutLevel(position.KnockoutLevel.Value);

				return string.Format("KO {0}, {1}, {2}, {3}",
					formatKnockoutLevel,
					GetString(BuyKey),
					GetAmount(position.Amount),
					GetPrice(position.TriggerPrice));
			}
			return string.Format("{0}, {1}, {2}",
				GetString(position.IsBuy ? BuyKey : SellKey),
				GetAmount(position.Amount),
				GetPrice(position.TriggerPrice));
		}

		/// <summary>
		/// Rates other than the current one get the localized name of the model's high/low period
		/// as a prefix; First throws if that period is missing from the cached list.
		/// </summary>
		public string GetRateBalloonText(RateBalloon balloon)
		{
			if (balloon.RateType != RateType.Current)
			{
				ItemModel<PeriodType> period = _domainPeriods.First(e => e.Value == _modelTracker.Model.HighLowPeriod);
				return period.Name + " " + GetString(balloon.RateType) + " " + GetPrice(balloon.TriggerPrice);
			}

			return GetCurrentRateText();
		}

		/// <summary>
		/// Returns the latest tick's price for the selected price type. A countdown to the next bar
		/// follows on a new line only for price bars with a period above tick and below year, and
		/// only when the trade template enables the timer.
		/// </summary>
		public string GetCurrentRateText()
		{
			ITick lastTick = _tickService.GetLatestTick();
			if (lastTick == null)
			{
				// Without a tick the text is empty, even when bars exist.
				return string.Empty;
			}
			
			decimal rate = lastTick.GetPrice(_modelTracker.Model.SelectedPriceType);
			string result = GetPrice(rate);
			PeriodType period = _periodService.GetPeriod();
			if (period == PeriodType.Tick ||
				_chartTypeService.BarType != BarType.PriceBar ||
				period >= PeriodType.Year ||
				!_templateService.GetTradeTemplate().CurrentRate.NextBarTimerVisiblity)
			{
					return result;
			}

			// With the timer enabled but no bars loaded, the text is empty rather than the bare
			// price.
			if (_barService.GetCount() == 0)
			{
				return string.Empty;
			}

			// Estimates the next bar's start: one period after bar 0 when only one bar exists,
			// otherwise two periods after bar 1. For example, hourly bars with bar 1 at 10:00 give
			// 12:00.
			var barDate = _barService.GetCount() == 1 
				? _barService.GetDate(0).AddPeriod(period, 1) 
				: _barService.GetDate(1).AddPeriod(period, 2);

			TimeSpan nextBarTime = barDate - _timeService.UtcNow;
			// A negative span means the estimated time has passed, so only the price is shown.
			if (nextBarTime.Ticks < 0)
			{
				return result;
			}

			// Periods up to a day show minutes and seconds while under an hour remains, otherwise
			// hours and minutes; the format drops whole days, so 1 day 3 h 5 m shows as "03h:05m".
			return string.Format((int)period <= (int)PeriodType.Day && nextBarTime.TotalHours < 1 ? "{1}\n{0:mm}m:{0:ss}s" : "{1}\n{0:hh}h:{0:mm}m", nextBarTime, result);
		}

		public string GetKnockoutLevelBalloonText(KnockoutLevelBalloon balloon)
		{
			// The level is written with its own string conversion, not through the market or data
			// formatter.
			return string.Format("KO {0}", balloon.Level);
		}

		/// <summary>
		/// Virtual, so a subclass can override it. Builds one line like "&lt;amount&gt; &lt;amount
		/// label&gt; B, &lt;indicator name&gt;:&lt;output&gt; &lt;price&gt;" ending in a line
		/// break, with B or S for buy or sell.
		/// </summary>
		public virtual StringBuilder GetIndicatorOrderText(IIndicatorOrder order)
		{
			var indicatorOrderText = new StringBuilder();

			indicatorOrderText.AppendFormat("{0} {1} {2}, {3}:",
				DataFormatter.FormatAmount(order.Amount),
				GetString(AmountKey),
				order.IsBuy ? "B" : "S",
				GetIndicatorName(order.Indicator));

			// The output name follows the colon directly, with no space.
			indicatorOrderText.Append(order.OutputName);
			indicatorOrderText.Append(" ");
			indicatorOrderText.AppendLine(GetPrice(order.TriggerValue));

			return indicatorOrderText;
		}

		public string GetAlertText(bool isBuy, decimal price)
		{
			// The buy or sell label is wrapped by StringUtility.WrapWithBrackets after the price.
			return GetString(AlertKey) + ": " + GetPrice(price) + " " +
				StringUtility.WrapWithBrackets(GetString(isBuy ? BuyKey : SellKey));
		}

		public string GetAttachedOrderShortText(IOrderDetails order)
		{
			// Stop orders are labelled trailing, guaranteed or plain stop, checked in that order;
			// every non-stop order is labelled limit.
			return string.Format("{0}, {1}, {2}",
				order.IsStopOrder 
					? order.IsTrailing 
						? OrdersLocalizationsHelper.TrailingStopOrder(LocalizationRegistry) 
						: order.Guaranteed 
							? GetString(GuaranteedStopOrderKey) 
							: GetString(StopOrderKey) 
					: GetString(LimitOrderKey),
				GetAmount(order),
				GetPrice(order.TriggerPrice)
			);
		}



		/// <summary>
		/// Uses the same type label as the short text, then the ticket id, price and amount, each
		/// on its own line. The price line is ended by the separate AppendLine call.
		/// </summary>
		public string GetAttachedOrderLongText(IOrderDetails order)
		{
			var attachedOrderText = new StringBuilder();

			attachedOrderText.AppendLine(GetString(TypeKey) + ": " +
					(order.IsStopOrder
					? order.IsTrailing
						? OrdersLocalizationsHelper.TrailingStopOrder(LocalizationRegistry)
						: order.Guaranteed
							? GetString(GuaranteedStopOrderKey)
							: GetString(StopOrderKey)
					: GetString(LimitOrderKey)));

			attachedOrderText.AppendLine(GetString(TicketIdKey) + ": #" + order.TicketId);

			attachedOrderText.Append(GetString(PriceKey) + ": " + GetPrice(order.TriggerPrice));

			attachedOrderText.AppendLine();

			attachedOrderText.AppendLine(GetString(AmountKey) + ": " + GetAmount(order));
			
			return attachedOrderText.ToString();
		}

		public string GetStopLimitShortText(IOrderDetails order)
		{
			var stopLimitOrderText = new StringBuilder();

			// Compact form, for example "ES <sell label>, <amount>, <price>": E, then S for stop
			// or L for limit.
			stopLimitOrderText.Append("E");

			stopLimitOrderText.Append(order.IsStopOrder ? "S" : "L");
			stopLimitOrderText.Append(" ");
			stopLimitOrderText.Append(GetString(order.IsBuy ? BuyKey : SellKey));
			stopLimitOrderText.Append(", ");
			stopLimitOrderText.Append(GetAmount(order));
			stopLimitOrderText.Append(", ");
			stopLimitOrderText.Append(GetPrice(order.TriggerPrice));

			return stopLimitOrderText.ToString();
		}


		/// <summary>
		/// A null adapter gives null. An empty or null Format selects the name-with-parameters
		/// form; otherwise the pattern form is used.
		/// </summary>
		public string GetIndicatorName(IAlgorithmAdapter adapter)
		{
			if (adapter == null)
			{
				return null;
			}

			return string.IsNullOrEmpty(adapter.Format)
				? BuildDefaultName(adapter)
				: BuildNameByPattern(adapter);
		}

		public string GetStopLimitLongText(IOrderDetails order)
		{
			var stopLimitOrderText = new StringBuilder();
			// OCO orders get an extra first line.
			if(order.InOco)
				stopLimitOrderText.AppendLine("OCO Order");

			// Associated orders are labelled associated trailing stop, stop or limit; all others
			// are entry stop or entry limit.
			string orderTypeKey = order.IsAssociated
			    ? (order.IsStopOrder
			        ? (order.IsTrailing ? AssociatedTrailingStopOrderKey : AssociatedStopKey)
			        : AssociatedLimitKey)
			    : (order.IsStopOrder ? EntryStopKey : EntryLimitKey);

			stopLimitOrderText.AppendLine(GetString(TypeKey) + ": " +
			    GetString(orderTypeKey) + " " + GetString(order.IsBuy ? BuyKey : SellKey));

			stopLimitOrderText.AppendLine(GetString(DurationKey) + ": " + order.ApplicabilityName);

			stopLimitOrderText.AppendLine(GetString(TicketIdKey) + ": #" + order.TicketId);

			stopLimitOrderText.AppendLine(GetString(PriceKey) + ": " + GetPrice(order.TriggerPrice));
			
			stopLimitOrderText.AppendLine(GetString(AmountKey) + ": " + GetAmount(order));
			
			// The final change-date line has no trailing line break.
			stopLimitOrderText.Append(GetString(DateTimeKey) + ": " + DataFormatter.FormatDate(order.LastChangeDate));

			return stopLimitOrderText.ToString();
		}

		#endregion

		protected override void OnLocalizationChangedEvent(EventArgs obj)
		{
			base.OnLocalizationChangedEvent(obj);

			// Rebuilds the period names after the base class has handled the change, so they
			// follow the new language.
			CreateDomainPeriods();
		}

		private void CreateDomainPeriods()
		{
			_domainPeriods = _listItemFactory.CreateDomainPeriods(PeriodType.None);
		}

		// Uses DataFormatterService to get the current display format
		private string GetAmount(IBasicOrderDetails order)
		{
			return DataFormatter.FormatAmount(order.Amount);
		}

		private string GetAmount(decimal amount)
		{
			return DataFormatter.FormatAmount(amount);
		}

		private string GetPrice(decimal price)
		{
			return LocalizationRegistry.CurrentProvider.GetLtrMarkedString(DataFormatter.FormatPrice(price, Market));
		}

		private string GetMoney(decimal money)
		{
			return LocalizationRegistry.CurrentProvider.GetLtrMarkedString(DataFormatter.FormatMoney(money));
		}

		private string BuildNameByPattern(IAlgorithmAdapter adapter)
		{
			// Each match is replaced by FindValue's result; a token that names nothing becomes
			// empty.
			string name = FormatPattern.Replace(adapter.Format, match => FindValue(match.Groups["token"].Value, adapter));

			return name;
		}

		/// <summary>
		/// Example: name "RSI" with parameter Period = 14 gives "RSI (Period = 14) ", trailing
		/// space included; with no parameters it gives just "RSI".
		/// </summary>
		private static string BuildDefaultName(IAlgorithmAdapter adapter)
		{
			var builder = new StringBuilder();

			builder.Append(adapter.Name);

			BuildParameterDescription(adapter.Parameters, builder);

			return builder.ToString();
		}


		private static void BuildParameterDescription(IEnumerable<IParameter> parameters, StringBuilder builder)
		{
			// An empty parameter list adds no parentheses at all.
			if (parameters.IsEmpty())
			{
				return;
			}

			builder.Append(" (");

			bool first = true;
			foreach (IParameter par in parameters)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.Append(", ");
				}

				builder.Append(par.Name + " = " + par.Value);
			}

			builder.Append(") ");
		}

		/// <summary>
		/// Parameters are searched first, then outputs, both by property name and
		/// case-insensitively, so a parameter wins over an output with the same name.
		/// </summary>
		private string FindValue(string value, IAlgorithmAdapter adapter)
		{
			if (string.IsNullOrEmpty(value))
			{
				return "%";
			}

			IParameter par = adapter.Parameters.FirstOrDefault(
					p => string.Compare(p.PropertyName, value, StringComparison.OrdinalIgnoreCase) == 0
				);

			if (par != null)
			{
				return ConvertParameterToString(par.Value);
			}
			
			IOutput output = adapter.Outputs.FirstOrDefault(
					p => string.Compare(p.PropertyName, value, StringComparison.OrdinalIgnoreCase) == 0
				);
			
			if (output != null)
			{
				return GetLatestValue(output.Series);
			}

			return string.Empty;
		}

		/// <summary>
		/// Formats the first non-NaN item with Properties.DataValueDecimalPrecision decimals; for
		/// example, precision 2 shows 12.3456 as "12.35". An empty or all-NaN series gives "N/A".
		/// </summary>
		private string GetLatestValue(IDataSeries dataSeries)
		{
			var dataItem = dataSeries
				.Where(pair => !Double.IsNaN(pair.Data))
				.Cast<SeriesItem<double>?>()
				.FirstOrDefault();

			if (dataItem != null)
			{
				return dataItem.Value.Data.ToString("F" + Properties.DataValueDecimalPrecision);
			}

			return "N/A";
		}

		/// <summary>
		/// Null gives an empty string, enum values use EnumHelper.GetDescription, and anything else
		/// uses ToString.
		/// </summary>
		private static string ConvertParameterToString(object value)
		{
			if (value == null)
			{
				return string.Empty;
			}

			var enumValue = value as Enum;
			if (enumValue == null)
			{
				return value.ToString();
			}

			// only for enums
			return EnumHelper.GetDescription(enumValue);
		}
	}
}
