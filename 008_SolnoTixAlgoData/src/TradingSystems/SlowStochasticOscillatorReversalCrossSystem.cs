/*
 * Produces slow stochastic reversal signals that require the cross to happen inside the overbought
 * or oversold zone. An optional candle-colour filter also applies to entries. Two flags carry the
 * open long or short state from one OnCalculate call to the next. The flags gate entries and exits
 * and are refreshed through All.SignalFlag after each bar's signals are set. Exits need only the
 * opposite %K/%D cross, with no zone test. Order triggers are then gated by the current buy and
 * sell position counts.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Slow Stochastic Oscillator Reversal Cross System",
                   "{CBA8F18D-8B7C-4063-95C8-BE608F36FC3B}",
                   IsOverlay = false,
                   Format = "Slow Stochastic Oscillator Reversal Cross System\nK (%K%,%Sl%,%MtK%) = %StDK%, D (%D%,%Mt%) = %StDD%\nSlow Stochastic Osc. OB/OS Levels = %SSOOBL% / %SSOOSL%",
                   Description = @"
Overview

This trading system uses the Slow Stochastic Oscillator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Slow Stochastic Oscillator`s %K line crosses above its %D line while both are below the OverSold Level; optionally, a Bull Candle (Close price > Open price) Entry Filter can be applied

Long Exit = Slow Stochastic Oscillator`s %K line crosses below its %D line

Short Entry = Slow Stochastic Oscillator`s %K line crosses below its %D line while both are above the OverBought Level; optionally, a Bear Candle (Close price < Open price) Entry Filter can be applied

Short Exit = Slow Stochastic Oscillator`s %K line crosses above its %D line

")]
    public class SlowStochasticOscillatorReversalCrossSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
    {
        private StochasticOscillatorSlowIndicator _indicator;
        /// <summary>
        /// Set at the end of each OnCalculate call. During the next call they mark whether a long
        /// or short signal is still open.
        /// </summary>
        private bool LongTradeAlert;
        private bool ShortTradeAlert;
        private IDataSeries _c;
        private IDataSeries _o;

        [Parameter("Slow Stochastic Osc. %K Periods",
                   ParameterType.Integer,
                   MinValue = 1,
                   MaxValue = 9999,
                   DefaultValue = 14)]
        public int K { get; set; }

        [Parameter("Slow Stochastic Osc. %K Slowing Periods",
                   ParameterType.Integer,
                   MinValue = 1,
                   MaxValue = 9999,
                   DefaultValue = 3)]
        public int Sl { get; set; }

        [Parameter("Slow Stochastic Osc. %K Slowing Method",
                   ParameterType.Enumeration,
                   DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MtK { get; set; }

        [Parameter("Slow Stochastic Osc. %D Periods",
                   ParameterType.Integer,
                   MinValue = 1,
                   MaxValue = 9999,
                   DefaultValue = 3)]
        public int D { get; set; }

        [Parameter("Slow Stochastic Osc. %D Method",
                   ParameterType.Enumeration,
                   DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Mt { get; set; }

        /// <summary>
        /// The 50–100 range keeps this level at or above the oversold level, which is limited to
        /// 0–50.
        /// </summary>
        [Parameter("Slow Stochastic Osc. OverBought Level", ParameterType.Integer, MinValue = 50, MaxValue = 100, DefaultValue = 80)]
        public int SSOOBL { get; set; }

        [Parameter("Slow Stochastic Osc. OverSold Level", ParameterType.Integer, MinValue = 0, MaxValue = 50, DefaultValue = 20)]
        public int SSOOSL { get; set; }

        /// <summary>
        /// At the default No, the candle test always passes and the colour of the bar is ignored.
        /// </summary>
        [Parameter("Require Bull Candle for Long Entry?", ParameterType.Enumeration, DefaultValue = YesNo.No)]
        public YesNo BullCandleFilter { get; set; }

        [Parameter("Require Bear Candle for Short Entry?", ParameterType.Enumeration, DefaultValue = YesNo.No)]
        public YesNo BearCandleFilter { get; set; }

        [Output("(%K)", Color = OutputColor.DarkBlue, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries StdK
        {
            get { return _indicator.StdK; }
        }

        [Output("(%D)", Color = OutputColor.DarkBlue, Thickness = 1, Style = LineStyle.Dot)]
        public IIndicatorDataSeries StdD
        {
            get { return _indicator.StdD; }
        }

        [Output("Slow Stochastic OverBought Level", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dot)]
        public IDataSeries StOBL { get; private set; }

        [Output("Slow Stochastic OverSold Level", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dot)]
        public IDataSeries StOSL { get; private set; }

        /// <summary>
        /// Exit triggers have their own alerts, separate from the entry signals the base class
        /// provides.
        /// </summary>
        [Trigger("Long Exit Signal")]
        [Alert("Long exit signal detected!", "others")]
        public virtual ITriggerDataSeries LongExitSignal { get; set; }

        [Trigger("Short exit Signal")]
        [Alert("Short exit signal detected!", "others")]
        public virtual ITriggerDataSeries ShortExitSignal { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _indicator = CreateIndicator<StochasticOscillatorSlowIndicator>(i => { i.K = K; i.Mt = Mt; i.MtK = MtK; i.Sl = Sl; i.D = D; });
            _c = CreateSeries(DataSeriesType.Close);
            _o = CreateSeries(DataSeriesType.Open);
            // Levels are taken from the parameters into constant series, and OnCalculate compares
            // against these series.
            StOBL = CreateConstantSeries(SSOOBL);
            StOSL = CreateConstantSeries(SSOOSL);
        }

        protected override void OnCalculate(int index)
        {
            // Passes if %K was below the level on either the bar at index + 1 or the current bar.
            // With a level of 20, %K at 18 then 24 still qualifies, so a cross that lifts %K out
            // of the zone counts.
            bool oversold0 = StdK[index + 1] < StOSL[index] || StdK[index] < StOSL[index];
            bool oversold1 = StdD[index + 1] < StOSL[index] || StdD[index] < StOSL[index];
            bool cross0 = All.Cross(StdK, StdD, index);
            // When the filter is off, If yields true and the entry does not depend on the candle.
            bool candleFilterLong = If(BullCandleFilter == YesNo.Yes, _c[index] > _o[index], true);
            bool longEntry0 = oversold0 && oversold1 && cross0 && candleFilterLong;
            // cross1 and cross2 are the same downward cross of %K through %D, just as cross0 and
            // cross3 are the same upward cross.
            bool cross1 = All.Cross(StdD, StdK, index);
            // Uses the same either-bar rule as the oversold test: with a level of 80, %K at 83
            // then 78 still counts as overbought.
            bool overbought0 = StdK[index + 1] > StOBL[index] || StdK[index] > StOBL[index];
            bool overbought1 = StdD[index + 1] > StOBL[index] || StdD[index] > StOBL[index];
            bool cross2 = All.Cross(StdD, StdK, index);
            bool candleFilterShort = If(BearCandleFilter == YesNo.Yes, _c[index] < _o[index], true);
            bool shortEntry0 = overbought0 && overbought1 && cross2 && candleFilterShort;
            bool cross3 = All.Cross(StdK, StdD, index);
            // The second clause repeats longEntry0 without the short-flag check, so the result
            // equals !LongTradeAlert && longEntry0. A flagged short does not block a long entry.
            LongSignal[index] = ((!LongTradeAlert && !ShortTradeAlert) && longEntry0) || ((!LongTradeAlert && cross3) && oversold0 && oversold1 && candleFilterLong);
            // A long exit needs only the downward cross while a long is flagged; the zone levels
            // play no part.
            LongExitSignal[index] = LongTradeAlert && cross1;
            // Mirrors the long rule: only an already flagged short blocks a short entry.
            ShortSignal[index] = ((!ShortTradeAlert && !LongTradeAlert) && shortEntry0) || ((!ShortTradeAlert && cross1) && overbought0 && overbought1 && candleFilterShort);
            ShortExitSignal[index] = ShortTradeAlert && cross3;
            // Flags are updated after all four signals, so this bar's signals decide the gating on
            // the next bar.
            LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
            ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);

            // Opens only with no buy position held and closes only when one exists, so repeated
            // signals do not stack orders.
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];

            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }
    }
}
