/*
 * Turns the Plus and Minus Trend Continuation Factor lines into long and short entries and exits,
 * plus two trend triggers. OnInitialize builds one indicator from Price and Period and a constant
 * zero series. OnCalculate then works through each bar in a fixed order: it derives the raw
 * crossings, gates them with the two trade-alert flags, and writes the signal series. It then
 * recomputes the flags from those series and sets the open/close triggers from the current
 * position counts. The flags are fields that carry state from one OnCalculate call to the next, so
 * each bar's gating depends on the bar handled before it.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Data.Indicators;
using IxneDor.Algo;
using SolnoTix.Algo.Interfaces;
using IxneDor.Algo.Interfaces;

namespace SolnoTix.Algo.Data.TradingSystems
{
    /// <summary>
    /// The placeholders between percent signs in Format (Price, Period, PlusTCF, MinusTCF) match
    /// names of this class's properties.
    /// </summary>
    [TradingSystem("Trend Continuation Factor Strong Trend System",
        "{575DD927-A34A-4BEE-A181-A951EA421737}",
        Format = "Trend Continuation Factor Strong Trend System\nPlus TCF (%Price%,%Period%) = %PlusTCF%, Minus TCF (%Price%,%Period%) = %MinusTCF%",
        IsOverlay = false,
        Description = @"
Overview

This trading system uses the Trend Continuation Factor indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Plus TCF crosses above Zero

Long Exit = Your choice of: Plus TCF crosses below Zero OR Plus TCF crosses below Minus TCF

Short Entry = Minus TCF crosses above Zero

Short Exit = Your choice of: Minus TCF crosses below Zero or Minus TCF crosses below Plus TCF

A strong uptrend is defined as Plus TCF being greater than zero. Conversely, a strong downtrend is defined as Minus TCF being greater than zero.

")]
    public class TrendContinuationFactorStrongTrendSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
    {
        /// <summary>
        /// Selects which crossing ends a long trade; OnCalculate reads it on every bar to choose
        /// between two already computed crossings.
        /// </summary>
        public enum LongExitCondition
        {
            PlusTCF_below_zero,
            PlusTCF_below_MinusTCF
        }

        /// <summary>
        /// Mirror of LongExitCondition for short trades, read through SEC.
        /// </summary>
        public enum ShortExitCondition
        {
            MinusTCF_below_zero,
            MinusTCF_below_PlusTCF
        }


        /// <summary>
        /// Assigned in OnInitialize; PlusTCF and MinusTCF read through it, so neither output can be
        /// used before initialization.
        /// </summary>
        private TrendContinuationFactorIndicator _indicator;
        /// <summary>
        /// True while the signal logic treats a long as open; OnCalculate reads the value left by
        /// the previous bar and rewrites it at the end of the current one.
        /// </summary>
        bool LongTradeAlert = false;
        bool ShortTradeAlert = false;

        [Parameter("TCF Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        /// <summary>
        /// Range 1 to 100, default 35; the value is copied into the indicator when it is created.
        /// </summary>
        [Parameter("TCF Periods", DefaultValue = 35, MinValue = 1, MaxValue = 100)]
        public int Period { get; set; }

        /// <summary>
        /// The default means a long ends when Minus TCF rises through Plus TCF rather than when
        /// Plus TCF drops below zero.
        /// </summary>
        [Parameter("Choose Long Exit Condition...", ParameterType.Enumeration, DefaultValue = LongExitCondition.PlusTCF_below_MinusTCF)]
        public LongExitCondition LEC { get; set; }

        [Parameter("Choose Short Exit Condition...", ParameterType.Enumeration, DefaultValue = ShortExitCondition.MinusTCF_below_PlusTCF)]
        public ShortExitCondition SEC { get; set; }


        [Output("Plus TCF", Color = OutputColor.Blue, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries PlusTCF
        {
            get { return _indicator.PlusTCF; }
        }

        [Output("Minus TCF", Color = OutputColor.Red, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries MinusTCF
        {
            get { return _indicator.MinusTCF; }
        }

        /// <summary>
        /// A constant series of 0, so that zero-level tests can use the same series-based All.Cross
        /// and indexing as the TCF lines.
        /// </summary>
        [Output("TCF Zero Level", Color = OutputColor.Black, Style = LineStyle.Dash, Thickness = 1)]
        public IDataSeries TcfZeroLevel { get; private set; }


        [Trigger("Long Exit Signal")]
        [Alert("Long exit signal detected!", "others")]
        public virtual ITriggerDataSeries LongExitSignal { get; set; }

        [Trigger("Short exit Signal")]
        [Alert("Short exit signal detected!", "others")]
        public virtual ITriggerDataSeries ShortExitSignal { get; set; }


        /// <summary>
        /// Set on every bar from a plain comparison, independent of the trade-alert flags.
        /// </summary>
        [Trigger("TCF Strong UpTrend")]
        public ITriggerDataSeries TcfStrongLongTrend { get; set; }

        [Trigger("TCF Strong DownTrend")]
        public ITriggerDataSeries TcfStrongShortTrend { get; set; }


        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Price and Period are copied into the indicator inside the creation callback.
            _indicator = CreateIndicator<TrendContinuationFactorIndicator>(i =>
            {
                i.Price = this.Price;
                i.Period = this.Period;
            });

            TcfZeroLevel = CreateConstantSeries(0);
        }

        protected override void OnCalculate(int index)
        {
			// All.Cross is used with the rising series first: PlusTCF before TcfZeroLevel means
			// Plus TCF crossing above zero, matching the Description; swapping the arguments gives
			// the downward crossing.
			bool PlusTCF_Cross_upper_zero = All.Cross(PlusTCF, TcfZeroLevel, index);

			// Both crossings are computed as arguments before If picks one by LEC, so changing LEC
			// only changes which of them is used.
			bool LongExitSignal_PTCF =
				If(LEC == LongExitCondition.PlusTCF_below_zero,
					All.Cross(TcfZeroLevel, PlusTCF, index),
					All.Cross(MinusTCF, PlusTCF, index));

			bool MinusTCF_Cross_upper_zero =  All.Cross(MinusTCF, TcfZeroLevel, index);

			bool ShortExitSignal_MTCF =
				If(SEC == ShortExitCondition.MinusTCF_below_zero,
					All.Cross(TcfZeroLevel, MinusTCF, index),
					All.Cross(PlusTCF, MinusTCF, index));

			
	        // A long fires on a Plus TCF zero crossing when no trade is flagged, or when only a
	        // short is flagged and this same bar meets the raw short-exit condition. Example:
	        // ShortTradeAlert is true, and Plus TCF crosses above zero while Minus TCF has not met
	        // its exit; then LongSignal stays false.
	        LongSignal[index] = (PlusTCF_Cross_upper_zero && !LongTradeAlert && !ShortTradeAlert) ||
								(PlusTCF_Cross_upper_zero && !LongTradeAlert && ShortExitSignal_MTCF);

	        // Exits are reported only while the matching flag from the previous bar is set, so an
	        // exit crossing with no tracked long produces nothing.
	        LongExitSignal[index] = LongExitSignal_PTCF && LongTradeAlert;

	        // Mirror of the long entry: a short is allowed when nothing is flagged, or when the
	        // same bar meets the raw long-exit condition and no short is flagged.
	        ShortSignal[index] = (MinusTCF_Cross_upper_zero && !ShortTradeAlert && !LongTradeAlert) ||
								 (!ShortTradeAlert && LongExitSignal_PTCF && MinusTCF_Cross_upper_zero);

		    ShortExitSignal[index] = ShortExitSignal_MTCF && ShortTradeAlert;


            // The flags are refreshed only after all four signal series are written for this bar,
            // because SignalFlag receives those series; this bar's gating above used the previous
            // bar's flags.
            LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
            ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);
            
	        // The comparisons are strict, so a bar where a TCF line is exactly 0 sets neither
	        // trend trigger for it.
	        TcfStrongLongTrend[index] = PlusTCF[index] > TcfZeroLevel[index];
	        TcfStrongShortTrend[index] = MinusTCF[index] > TcfZeroLevel[index];

	        // An entry needs no open position on that side according to Trading, so a repeated
	        // LongSignal while a buy is open opens nothing; an exit needs at least one.
	        OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];

            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }
    }
}
