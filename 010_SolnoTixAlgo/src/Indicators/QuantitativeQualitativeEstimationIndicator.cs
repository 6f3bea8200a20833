/*
 * Computes an RSI from the chosen price, smooths it, and trails two levels behind it whose
 * distance comes from the volatility of the RSI itself. Each call to OnCalculate writes one bar
 * across a chain of intermediate series. The chain runs from price change, to gains and losses and
 * their Wilders averages, to the raw RSI and the smoothed RsIndex, then to its bar-to-bar range
 * and a doubly Wilders-smoothed average of that range. The fast and slow levels then read their
 * own prior values. So bars must be calculated in order, and each intermediate series must be
 * filled before the next step reads it.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Indicators
{
	/// <summary>
	/// Quantitative Qualitative Estimation
	/// </summary>
	[Indicator("Quantitative Qualitative Estimation", "{01ef5b04-3348-43e7-94ca-f0efbec97178}", Format =
	"QQE (%rsiprice%,%rsiperiods%,%SF%,%ST%,%atrperiods%,%atrsmperiods%,%fastatrmult%,%slowatrmult%)\r\nRSI = %RSIndex%, ATR FTL = %FastAtrRsiTL%, ATR STL = %SlowAtrRsiTL%",
	IsOverlay = false, Description = @"
Quantitative Qualitative Estimation

Overview

The origin of the Quantitative Qualitative Estimation (QQE) indicator is currently unknown.

Construction

The QQE indicator consists of a smoothed Relative Strength Index (RSI) indicator and two volatility-based trailing levels (fast and slow). The Fast Trailing Level (TL) and Slow TL are constructed by calculating the ATR of the smoothed RSI over n-periods and then further smoothing the ATR using an additional n-periods Wilders smoothing function. This smoothed ATR of RSI is then multiplied by the Fast and Slow ATR Multipliers to calculate the final Fast and Slow Trailing Levels.

Interpretation

There are several different methods in which the QQE can be used to generate trading signals. Here are few of the more common techniques:

Crossovers: 1) RSI / Fast ATR TL or Slow ATR TL Crossover: A buy signal occurs when the RSI crosses above the Fast ATR TL or Slow ATR TL and a sell signal occurs when RSI crosses below the Fast ATR TL or Slow ATR TL. 2) RSI / 50-level Crossover: When the RSI crosses above 50 a buy signal is given. Alternatively, when the RSI crosses below 50 a sell signal is given. 3) Fast ATR TL / Slow ATR TL Crossover: A buy signal occurs when the Fast ATR TL crosses above the Slow ATR TL and a sell signal occurs when Fast ATR TL crosses below the Slow ATR TL.

Divergence: Looking for divergences between the QQE indicator and price can prove to be very effective in identifying potential reversal points in price movement. Trade long on Classic Bullish Divergence: Lower lows in price and higher lows in the QQE; Trade short on Classic Bearish Divergence: Higher highs in price and lower highs in the QQE.

Overbought/Oversold Conditions: Much like the original RSI (and other oscillators), the QQE indicator can be used to identify potential overbought and oversold conditions in price movements. An Overbought condition is generally described as the QQE being greater than or equal to the 70% level while an oversold condition is generally described as the QQE being less than or equal to the 30% level. Trades can be generated when any of the QQE outputs (RSI, Fast ATR TL or Slow ATR TL) crosses these levels. When the RSI, Fast ATR TL or Slow ATR TL crosses above 30 a buy signal is given. Alternatively, when the RSI, Fast ATR TL or Slow ATR TL crosses below 70 a sell signal is given.

Implementation

The RSI Price, RSI Periods, RSI Smoothing Periods, RSI Smoothing Type, ATR Periods, Wilders ATR Smoothing Periods, Fast ATR TL Multiplier, and Slow ATR TL Multiplier have been parameterized to allow the user full customization of the QQE indicator. The RSI is plotted as a solid blue line; The Fast ATR TL line is plotted as a dashed dark blue line; The Slow ATR TL line is plotted as a dashed dark red line; Horizontal dashed lines identifying common overbought and oversold levels are displayed at the 70/30 levels.
")]
	[LevelLine(70.0, Color = Enums.OutputColor.Red, Style = Enums.LineStyle.Dash)]
	[LevelLine(30.0, Color = Enums.OutputColor.Red, Style = Enums.LineStyle.Dash)]
	public class QuantitativeQualitativeEstimationIndicator : Indicator
	{
		// Source series picked by RsiPrice and created in OnInitialize. Besides feeding the RSI,
		// its Count decides how many bars get NaN levels.
		IDataSeries _rsiPrice;

		/// <summary>
		/// RSI Price
		/// </summary>
		[Parameter("RSI Price", Enums.ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType RsiPrice { get; set; }

		/// <summary>
		/// RSI Periods
		/// </summary>
		[Parameter("RSI Periods", Enums.ParameterType.Integer, DefaultValue = 14)]
		public int RsiPeriods { get; set; }

		/// <summary>
		/// RSI Smoothing Periods
		/// </summary>
		[Parameter("RSI Smoothing Periods", Enums.ParameterType.Integer, DefaultValue = 2)]
		public int Sf { get; set; }

		/// <summary>
		/// RSI Smoothing Type
		/// </summary>
		[Parameter("RSI Smoothing Type", Enums.ParameterType.Enumeration, DefaultValue = Enums.MovingAverageType.Exponential)]
		public Enums.MovingAverageType St { get; set; }

		/// <summary>
		/// ATR Periods
		/// </summary>
		[Parameter("ATR Periods", Enums.ParameterType.Integer, DefaultValue = 14)]
		public int AtrPeriods { get; set; }

		/// <summary>
		/// Wilders ATR Smoothing Periods
		/// </summary>
		[Parameter("Wilders ATR Smoothing Periods", Enums.ParameterType.Integer, DefaultValue = 14)]
		public int AtrsmPeriods { get; set; }

		/// <summary>
		/// Fast ATR TL Multiplier
		/// </summary>
		[Parameter("Fast ATR TL Multiplier", Enums.ParameterType.Double, DefaultValue = 2.618)]
		public double FastAtrMult { get; set; }

		/// <summary>
		/// Slow ATR TL Multiplier
		/// </summary>
		[Parameter("Slow ATR TL Multiplier", Enums.ParameterType.Double, DefaultValue = 4.236)]
		public double SlowAtrMult { get; set; }

		/// <summary>
		/// (RSI)
		/// </summary>
		[Output("(RSI)", Style = Enums.LineStyle.Solid, Thickness = 2, Color = Enums.OutputColor.Blue)]
		public IIndicatorDataSeries RsIndex { get; set; }

		/// <summary>
		/// (ATR Fast TL)
		/// </summary>
		[Output("(ATR Fast TL)", Style = Enums.LineStyle.Dash, Thickness = 1, Color = Enums.OutputColor.DarkBlue)]
		public IIndicatorDataSeries FastAtrRsiTl { get; set; }

		/// <summary>
		/// (ATR Slow TL)
		/// </summary>
		[Output("(ATR Slow TL)", Style = Enums.LineStyle.Dash, Thickness = 1, Color = Enums.OutputColor.DarkRed)]
		public IIndicatorDataSeries SlowAtrRsiTl { get; set; }

		// The unlabelled series below hold per-bar intermediate results, because All.Wilders,
		// All.Mov and All.Cross read whole series rather than single values.
		public IIndicatorDataSeries RsiR { get; set; }

		public IIndicatorDataSeries Tmp1 { get; set; }

		public IIndicatorDataSeries Tmp2 { get; set; }

		public IIndicatorDataSeries RsiRs { get; set; }

		public IIndicatorDataSeries SeriesAux1 { get; set; }

		public IIndicatorDataSeries Tr { get; set; }

		public IIndicatorDataSeries AtrRsi { get; set; }

		// Prev1 and Prev2 keep each bar's prior fast and slow level as a series, so All.Cross can
		// compare the RSI against it.
		public IIndicatorDataSeries Prev1 { get; set; }

		public IIndicatorDataSeries Prev2 { get; set; }

		/// <summary>
		/// Initialize.
		/// </summary>
		protected override void OnInitialize()
		{
			_rsiPrice = CreateSeries(RsiPrice);
		}

		/// <summary>
		/// Calculate the value on requested index.
		/// </summary>
		/// <param name="index">The index.</param>
		protected override void OnCalculate(int index)
		{
			RsiR[index] = _rsiPrice[index] - All.Ref(_rsiPrice, index, -1);
			// Gains go to Tmp1, and losses, as positive numbers, go to Tmp2. A change of -1.5
			// gives Tmp1 = 0 and Tmp2 = 1.5, and an unchanged price puts 0 in both.
			Tmp1[index] = (LogicalExtension.Greater(RsiR[index], 0) == 1) ? RsiR[index] : 0;
			Tmp2[index] = (LogicalExtension.Less(RsiR[index], 0) == 1) ? System.Math.Abs(RsiR[index]) : 0;
			// RS is the Wilders average of gains over the Wilders average of losses, with the
			// division done through MathUtility.Div.
			RsiRs[index] = MathUtility.Div(All.Wilders(index, Tmp1, RsiPeriods), All.Wilders(index, Tmp2, RsiPeriods));
			// Maps RS onto 0 to 100: RS = 1 gives 50 and RS = 3 gives 75, and larger gains push
			// the value toward 100.
			SeriesAux1[index] = 100.0 - (100.0 / (1.0 + RsiRs[index]));
			// RsIndex is that RSI smoothed over Sf bars with the St average type. Every later
			// step, including both levels, works from RsIndex rather than the raw value.
			RsIndex[index] = All.Mov(index, SeriesAux1, Sf, St);

			// Despite the names, close, high and low are just the previous and current RsIndex
			// values put in order, so Tr is their absolute difference. For example, 55 then 52
			// gives high 55, low 52 and Tr 3; equal values give 0.
			var close = All.Ref(RsIndex, index, -1);
			var high = (LogicalExtension.Greater(close, RsIndex[index]) == 1) ? close : RsIndex[index];
			var low = (LogicalExtension.Less(close, RsIndex[index]) == 1) ? close : RsIndex[index];
			Tr[index] = high - low;
			AtrRsi[index] = All.Wilders(index, Tr, AtrPeriods);
			// The range is averaged twice: first over AtrPeriods into AtrRsi, then over
			// AtrsmPeriods. With the default fast multiplier 2.618, an atrrsi of 2 puts the fast
			// level 5.236 points from the RSI.
			var atrrsi = All.Wilders(index, AtrRsi, AtrsmPeriods);
			var ftl = atrrsi * FastAtrMult;
			// Both levels are set to NaN wherever Count - index is at most twice RsiPeriods. With
			// 500 bars and RsiPeriods 14, indexes 472 and above get NaN, while 471 (difference 29)
			// does not.
			bool isNaN = (_rsiPrice.Count - index) <= (RsiPeriods * 2);
			// The level is recursive: prev is its prior value as returned by All.Prev. Prev1
			// stores that value so the cross tests below can use it as a series.
			var prev = All.Prev(FastAtrRsiTl, index, 0);
			Prev1[index] = prev;
			// Four cases are checked in order. If the previous and current RSI both sit above
			// prev, the level may only rise, to RSI - ftl. If both sit below, it may only fall, to
			// RSI + ftl. Otherwise All.Cross is tried with RsIndex first, which resets the level
			// to RSI - ftl, and then with Prev1 first, which resets it to RSI + ftl; if none
			// holds, it keeps prev. Example: prev 52 and RSI 58 then 60 with ftl 5.236 give
			// max(52, 54.764) = 54.764.
			FastAtrRsiTl[index] = isNaN ? double.NaN : (LogicalExtension.ToBool(LogicalExtension.Greater(All.Ref(RsIndex, index, -1), prev)) && LogicalExtension.ToBool(LogicalExtension.Greater(RsIndex[index], prev))) ? System.Math.Max(prev, RsIndex[index] - ftl) : (LogicalExtension.ToBool(LogicalExtension.Less(All.Ref(RsIndex, index, -1), prev)) && LogicalExtension.ToBool(LogicalExtension.Less(RsIndex[index], prev))) ? System.Math.Min(prev, RsIndex[index] + ftl) : (All.Cross(RsIndex, Prev1, index)) ? RsIndex[index] - ftl : (All.Cross(Prev1, RsIndex, index)) ? RsIndex[index] + ftl : prev;
			// The slow level repeats the fast rule with SlowAtrMult (default 4.236), so it trails
			// further from the RSI. Its prior value is kept in Prev2 for its own cross tests.
			var stl = atrrsi * SlowAtrMult;
			var prev1 = All.Prev(SlowAtrRsiTl, index, 0);
			Prev2[index] = prev1;
			SlowAtrRsiTl[index] = isNaN ? double.NaN : (LogicalExtension.Greater(All.Ref(RsIndex, index, -1), prev1) == 1 && LogicalExtension.Greater(RsIndex[index], prev1) == 1) ? System.Math.Max(prev1, RsIndex[index] - stl) : (LogicalExtension.Less(All.Ref(RsIndex, index, -1), prev1) == 1 && LogicalExtension.Less(RsIndex[index], prev1) == 1) ? System.Math.Min(prev1, RsIndex[index] + stl) : (All.Cross(RsIndex, Prev2, index)) ? RsIndex[index] - stl : (All.Cross(Prev2, RsIndex, index)) ? RsIndex[index] + stl : prev1;
		}
	}
}
