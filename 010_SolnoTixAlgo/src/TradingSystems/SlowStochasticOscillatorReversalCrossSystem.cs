/*
 * Trades reversals of the slow stochastic. A long needs %K crossing %D, with each line below the
 * oversold level on the current bar or the one at index + 1, plus an optional bullish candle;
 * shorts mirror this at the overbought level. Exits are the opposite %K/%D cross. OnInitialize
 * builds the indicator, the close and open series and the level series. OnCalculate derives the
 * signals, gates them on alert flags left by the previous call, refreshes those flags, and gates
 * order triggers on position counts.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Slow Stochastic Oscillator Reversal Cross System", "{CBA8F18D-8B7C-4063-95C8-BE608F36FC3B}",
        Description =
            @"
Overview

This trading system uses the Slow Stochastic Oscillator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Slow Stochastic Oscillator`s %K line crosses above its %D line while both are below the OverSold Level; optionally, a Bull Candle (Close price > Open price) Entry Filter can be applied

Long Exit = Slow Stochastic Oscillator`s %K line crosses below its %D line

Short Entry = Slow Stochastic Oscillator`s %K line crosses below its %D line while both are above the OverBought Level; optionally, a Bear Candle (Close price < Open price) Entry Filter can be applied

Short Exit = Slow Stochastic Oscillator`s %K line crosses above its %D line

",
        Format =
            "Slow Stochastic Oscillator Reversal Cross System" + "\r\n" +
            "K (%K%,%Sl%,%MtK%) = %StDK%, D (%D%,%Mt%) = %StDD%" + "\r\n" +
            "Slow Stochastic Osc. OB/OS Levels = %SSOOBL% / %SSOOSL%", IsOverlay = false)]
    public class SlowStochasticOscillatorReversalCrossSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
    {
        private StochasticOscillatorSlowIndicator _indicator;

        /// <summary>
        /// These persist across calls and are read before being refreshed at the end of
        /// OnCalculate, so they reflect the previous bar.
        /// </summary>
        bool LongTradeAlert;
        bool ShortTradeAlert;

        /// <summary>
        /// Close and open series, used only by the candle filters.
        /// </summary>
        private IDataSeries _c, _o;

        [Parameter("Slow Stochastic Osc. %K Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int K { get; set; }

        [Parameter("Slow Stochastic Osc. %K Slowing Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1, MaxValue = 9999)]
        public int Sl { get; set; }

        [Parameter("Slow Stochastic Osc. %K Slowing Method", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MtK { get; set; }

        [Parameter("Slow Stochastic Osc. %D Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1, MaxValue = 9999)]
        public int D { get; set; }

        [Parameter("Slow Stochastic Osc. %D Method", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Mt { get; set; }

        /// <summary>
        /// These become constant series in OnInitialize, so the level series hold whatever values
        /// these had when it ran.
        /// </summary>
        [Parameter("Slow Stochastic Osc. OverBought Level", ParameterType.Integer, DefaultValue = 80, MinValue = 50, MaxValue = 100)]
        public int SSOOBL { get; set; }

        [Parameter("Slow Stochastic Osc. OverSold Level", ParameterType.Integer, DefaultValue = 20, MinValue = 0, MaxValue = 50)]
        public int SSOOSL { get; set; }

        [Parameter("Require Bull Candle for Long Entry?", ParameterType.Enumeration, DefaultValue = YesNo.Yes)]
        public YesNo BullCandleFilter { get; set; }

        [Parameter("Require Bear Candle for Short Entry?", ParameterType.Enumeration, DefaultValue = YesNo.Yes)]
        public YesNo BearCandleFilter { get; set; }

        [Output("(%K)", Color = OutputColor.DarkBlue, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries StdK { get { return _indicator.StdK; } }

        [Output("(%D)", Color = OutputColor.DarkBlue, Style = LineStyle.Dash, Thickness = 1)]
        public IIndicatorDataSeries StdD { get { return _indicator.StdD; } }

        [Output("Slow Stochastic OverBought Level", Color = OutputColor.Red, Style = LineStyle.Dash, Thickness = 1)]
        public IDataSeries StOBL { get; private set; }

        [Output("Slow Stochastic OverSold Level", Color = OutputColor.Red, Style = LineStyle.Dash, Thickness = 1)]
        public IDataSeries StOSL { get; private set; }

        [Alert("Long exit signal detected!", "others"), Graphics(Symbol.Exit, OutputColor.Blue, (SymbolLocation.Above)), Trigger("Long Exit Signal")]
        public virtual ITriggerDataSeries LongExitSignal { get; set; }

        [Alert("Short exit signal detected!", "others"), Graphics(Symbol.Exit, OutputColor.Red, (SymbolLocation.Below)), Trigger("Short exit Signal")]
        public virtual ITriggerDataSeries ShortExitSignal { get; set; }
                
        protected override void OnInitialize()
        {
            base.OnInitialize();
            _indicator = CreateIndicator<StochasticOscillatorSlowIndicator>(
                i => {
                    i.K = K;
                    i.Mt = Mt;
                    i.MtK = MtK;
                    i.Sl = Sl;
                    i.D = D;
                });
            _c = CreateSeries(DataSeriesType.Close);
            _o = CreateSeries(DataSeriesType.Open);
            // Unlike the plain cross system, these levels come from parameters and feed the setup
            // checks, not just the chart.
            StOBL = CreateConstantSeries(SSOOBL);
            StOSL = CreateConstantSeries(SSOOSL);
        }

        protected override void OnCalculate(int index)
        {
            // A line counts as oversold if it was below the level on either the current bar or the
            // one at index + 1. With level 20, a K of 18 at index + 1 and 22 at index still
            // passes.
            bool longSetupK = StdK[(index + 1)] < StOSL[index] || StdK[index] < StOSL[index];
            bool longSetupD = StdD[(index + 1)] < StOSL[index] || StdD[index] < StOSL[index];
            bool crossLongK = All.Cross(StdK, StdD, index);
            // With the filter on, close must be strictly above open, so a bar whose close equals
            // its open fails both candle filters; with the filter off the check is always true.
            bool candleBullFilter = (BullCandleFilter == YesNo.Yes) ? _c[index] > _o[index] : true;

            // The ternary adds nothing: the value is the plain conjunction of the four conditions.
            bool longSetupValid = longSetupK && longSetupD && crossLongK && candleBullFilter ? true : false;
            // This is the same cross as crossShortD, so a long exit and a short setup cross land
            // on the same bar.
            bool longExitSignal = All.Cross(StdD, StdK, index);
            bool shortSetupK = StdK[(index + 1)] > StOBL[index] || StdK[index] > StOBL[index];
            bool shortSetupD = StdD[(index + 1)] > StOBL[index] || StdD[index] > StOBL[index];
            bool crossShortD = All.Cross(StdD, StdK, index);
            bool candleBearFilter = (BearCandleFilter == YesNo.Yes) ? _c[index] < _o[index] : true;

            bool shortSetupValid = shortSetupK && shortSetupD && crossShortD && candleBearFilter ? true : false;
            bool shortExitSignal = All.Cross(StdK, StdD, index);

            // && binds before ||, and the conditional is parenthesised. The second term yields
            // candleBullFilter only when there is no long alert and crossLongK, longSetupK and
            // longSetupD all hold, which equals !LongTradeAlert && longSetupValid and also covers
            // the first term. The net result is a long signal whenever the setup is valid and no
            // long alert is open, whatever the short flag is.
            LongSignal[index] = !LongTradeAlert && !ShortTradeAlert && (longSetupValid != false) || ((LongTradeAlert || !crossLongK || !longSetupK || !longSetupD ? false : candleBullFilter));
            // Exits are only reported while a long alert from an earlier bar is open.
            LongExitSignal[index] = !LongTradeAlert ? false : longExitSignal;
            // Reduces the same way to a valid short setup with no short alert open.
            ShortSignal[index] = !ShortTradeAlert && !LongTradeAlert && (shortSetupValid != false) || ((ShortTradeAlert || !crossShortD || !shortSetupK || !shortSetupD ? false : candleBearFilter));
            ShortExitSignal[index] = !ShortTradeAlert ? false : shortExitSignal;

            // These must run after the four signals are set, because the flags they produce are
            // what the next call's guards read.
            LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index); // flag for exclusive signals
            ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index); // flag for exclusive signals

            // OpenBuy needs no buy position held and CloseBuy needs at least one, so the position
            // count decides whether a signal becomes an order trigger.
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];

            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }
    }
}
