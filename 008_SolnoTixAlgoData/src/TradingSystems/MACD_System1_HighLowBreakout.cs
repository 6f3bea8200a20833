/*
 * Defines two MACD histogram systems that both turn per-bar setups into long and short signals.
 * The breakout system tests the histogram against bands built from its own prior highest and
 * lowest values, and can require price to confirm the break within a short window. The reversal
 * system looks for a five-bar peak or trough in the histogram. In each system, OnCalculate fills a
 * chain of series in order for one bar, because later steps read earlier ones. It then uses SDS to
 * choose between raw setups and SignalRemove-filtered ones, and calls SetBuySellTriggers.
 */
using System.ComponentModel;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("MACD Histogram High / Low Breakout System", "{85E046E2-9F28-476F-AECB-FC38B064A814}", Format = "MACD Histogram High / Low Breakout System\nFast = %Fast%, Signal = %Signal%, Histogram = %OsMA%\nMACD HHV (%LBP%) = %OsMaHHV%, MACD LLV (%LBP%) = %OsMaLLV%",
        IsOverlay = true, Description = "\nOverview\n\nThis trading system uses the Moving Average Convergence Divergence (MACD) indicator to generate trading signals.\n\nLong Signal = MACD Histogram crosses above its highest high value of the previous n-bars; an optional price confirmation setting is available - if used the Close price must cross above the High price of the breakout bar within the following 2 bars\n\nShort Signal = MACD Histogram crosses below its lowest low value of the previous n-bars; an optional price confirmation setting is available - if used the Close price must cross below the Low price of the breakout bar within the following 2 bars\n\nYou can choose to have the trading system generate all of its potential trading signals or to only generate signals like an \"always in the market\" system.\n\nNote: This system`s Auto-Trade mode will always attempt to request orders based on the \"always in the market\" method of generating signals to help ensure that only one position is open at any given time even if the option to \"Alert for ALL Signals\" is in use.\n\n")]
    public class MACDHistogramHighLowBreakoutSystem : MACDSystemBase
    {
        [Parameter("MACD High/Low Lookback Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1, Order = 11)]
        public int LBP { get; set; }

        /// <summary>
        /// With No, a histogram break is a setup on its own bar. With Yes, the break only opens a
        /// window, and the setup is a close beyond the breakout bar's high or low inside that
        /// window.
        /// </summary>
        [Parameter("Require Price Confirmation of Breakout?", ParameterType.Enumeration, DefaultValue = YesNo.No, Order = 12)]
        public YesNo PriceConfirmation { get; set; }

        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlwaysInTheMarket, Order = 13)]
        public SignalMethod SDS { get; set; }

        /// <summary>
        /// Plotted as points, and holding a price only inside a confirmation window while
        /// confirmation is on, otherwise NaN. The breakout level therefore shows on the chart only
        /// while it can still confirm.
        /// </summary>
        [Output("Long Signal PCL", Color = OutputColor.Green, Style = LineStyle.Points, Thickness = 2)]
        public IIndicatorDataSeries LongEntryCond3_PCL { get; set; }

        [Output("Short Signal PCL", Color = OutputColor.DarkPink, Style = LineStyle.Points, Thickness = 2)]
        public IIndicatorDataSeries ShortEntryCond3_PCL { get; set; }

        [Output("MACD Histogram HHV", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue, GroupName = "Fr1")]
        public IIndicatorDataSeries OsMaHHV { get; set; }

        [Output("MACD Histogram LLV", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red, GroupName = "Fr1")]
        public IIndicatorDataSeries OsMaLLV { get; set; }

        [Output("MACD Zero Line", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Black, GroupName = "Fr1")]
        public IIndicatorDataSeries MacdZeroLevel { get; set; }

        /// <summary>
        /// Redeclared with GroupName Fr1 so the MACD lines group with the HHV, LLV and zero series.
        /// The values still come from the base indicator.
        /// </summary>
        [Output("MACD Fast Line", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue, GroupName = "Fr1")]
        public override IIndicatorDataSeries Fast { get { return base.Fast; } }

        [Output("MACD Signal Line", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red, GroupName = "Fr1")]
        public override IIndicatorDataSeries Signal { get { return base.Signal; } }

        [Output("MACD Histogram", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.AliceBlue, GroupName = "Fr1")]
        public override IIndicatorDataSeries OsMA { get { return base.OsMA; } }

        [Trigger("Long Signal")]
        [Alert("Long signal detected!", "others")]
        public override ITriggerDataSeries LongSignal { get; set; }

        [Trigger("Short Signal")]
        [Alert("Short signal detected!", "others")]
        public override ITriggerDataSeries ShortSignal { get; set; }

        /// <summary>
        /// Kept as series rather than locals because BarsSince, ValueWhen and SignalRemove receive
        /// the whole series, not just this bar's value.
        /// </summary>
        public ITriggerDataSeries LongEntryCond1 { get; set; }
        public ITriggerDataSeries ShortEntryCond1 { get; set; }

        public ITriggerDataSeries LongSetup { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }
        
        private IDataSeries _h;
        private IDataSeries _c;
        private IDataSeries _l;

        protected override void OnInitialize()
        {
            // Must run first because it creates the MACD indicator behind OsMA, which OnCalculate
            // reads.
            base.OnInitialize();

            _h = CreateSeries(DataSeriesType.High);
            _c = CreateSeries(DataSeriesType.Close);
            _l = CreateSeries(DataSeriesType.Low);
        }

        protected override void OnCalculate(int index)
        {  
            // Written on every bar because this zero line is an indicator series, unlike the
            // constant series the reversal system uses.
            MacdZeroLevel[index] = 0;

            // The band drawn at this bar is the HHV of the LBP bars before it (index + 1 on), so
            // the breakout is tested against the prior LBP-bar high and never against a window
            // that already holds the current histogram value; the oldest bars plot NaN.
            OsMaHHV[index] = All.HHV(OsMA, index + 1, LBP);
        
            OsMaLLV[index] = All.LLV(OsMA, index + 1, LBP);
        
            // The histogram is passed first and the band second. The short side swaps the
            // arguments to test the opposite direction through the lower band.
            LongEntryCond1[index] = All.Cross(OsMA, OsMaHHV, index);
        
            // The <= 2 bound sets the window length: counts of 0, 1 and 2 keep it open and 3
            // closes it. This matches the breakout bar plus the two following bars that the
            // description allows.
            bool isInLongConfirmationWindow = All.BarsSince(LongEntryCond1, index) <= 2;
        
            // Inside the window, with confirmation on, this holds the High that ValueWhen picks at
            // a bar chosen by the LongEntryCond1 test, which the description calls the breakout
            // bar. Elsewhere the value is NaN.
            LongEntryCond3_PCL[index] = If(isInLongConfirmationWindow == true && PriceConfirmation == YesNo.Yes, All.ValueWhen(_h, index, 1, (i) => { return LongEntryCond1[i]; }), double.NaN);
        
            bool closeCrossedAboveBreakoutHigh = All.Cross(_c, LongEntryCond3_PCL, index);
        
            // With confirmation off, the raw breakout is the setup and the price test is ignored.
            // With it on, the setup lands on the bar where the close crosses the stored high,
            // which can be up to two bars after the breakout.
            LongSetup[index] = If(PriceConfirmation == YesNo.No, LongEntryCond1[index], isInLongConfirmationWindow && closeCrossedAboveBreakoutHigh);
        
            ShortEntryCond1[index] = All.Cross(OsMaLLV, OsMA, index);
        
            bool isInShortConfirmationWindow = All.BarsSince(ShortEntryCond1, index) <= 2;
        
            // Short-side counterpart of the long level. It takes the Low of the breakout bar, so
            // the close must fall beneath it.
            ShortEntryCond3_PCL[index] = If(isInShortConfirmationWindow && PriceConfirmation == YesNo.Yes, All.ValueWhen(_l, index, 1, (i) => { return ShortEntryCond1[i]; }), double.NaN);
        
            bool closeCrossedBelowBreakoutLow = All.Cross(ShortEntryCond3_PCL, _c, index);

            ShortSetup[index] = If(PriceConfirmation == YesNo.No, ShortEntryCond1[index], isInShortConfirmationWindow && closeCrossedBelowBreakoutLow);
        
            // In AlertForAll mode every setup becomes a signal; otherwise SignalRemove filters
            // the long setups against the short ones to keep signals in the always-in-the-market
            // manner the description gives.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
               
            // The arguments are reversed relative to the long line, so short setups are filtered
            // against long ones.
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));
                         
            // Called last, after both signals for this bar are written, so anything it reads from
            // them reflects this bar.
            SetBuySellTriggers(index);
        }
    }

    [TradingSystem("MACD Histogram Tops / Bottoms Reversal System", "{C491B7B3-90A9-448D-9631-DDB21AC0231E}", Format = "MACD Histogram Tops / Bottoms Reversal System\nFast = %Fast%, Signal = %Signal%, Histogram = %OsMA%",
        IsOverlay = false, Description = "\nOverview\n\nThis trading system uses the Moving Average Convergence Divergence (MACD) indicator to generate trading signals.\n\nLong Signal = MACD Histogram forms a 5-bar Trough Fractal formation (i.e. a lowest low value with 2 subsequent lower low values on each side of it). This formation can form while the MACD Histogram is above or below zero. If it forms while below zero, it may be considered a potential reversal signal; if forms while above zero it may be considered a potential continuation signal\n\nShort Signal = MACD Histogram forms a 5-bar Peak Fractal formation (i.e. a highest high value with 2 subsequent lower high values on each side of it). This formation can form while the MACD Histogram is above or below zero. If it forms while above zero, it may be considered a potential reversal signal; if it forms while below zero it may be considered a potential continuation signal\n\nYou can choose to have the trading system generate all of its potential trading signals or to only generate signals like an \"always in the market\" system.\n\nNote: This system`s Auto-Trade mode will always attempt to request orders based on the \"always in the market\" method of generating signals to help ensure that only one position is open at any given time even if the option to \"Alert for ALL Signals\" is in use.\n\n")]
    public class MACDHistogramTopsBottomsReversalSystem : MACDSystemBase
    {
        [Parameter("Method for Generating Signals", ParameterType.Enumeration, 10, DefaultValue = SignalMethod.AlwaysInTheMarket)]
        public SignalMethod SDS { get; set; }

        // Together with OsMA_Down, this splits the histogram by direction: a bar at or above the
        // previous value is drawn blue and a lower bar is drawn red.
        [Output("MACD (Blue Histogram)", Style = LineStyle.Histogram, Thickness = 2, Color = OutputColor.Blue)]
        public IIndicatorDataSeries OsMA_Up { get; set; }

        [Output("MACD (Red Histogram)", Style = LineStyle.Histogram, Thickness = 2, Color = OutputColor.Red)]
        public IIndicatorDataSeries OsMA_Down { get; set; }

        [Output("MACD Zero Line", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Black)]
        public IDataSeries MacdZeroLevel { get; private set; }

        public ITriggerDataSeries LongSetup { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            MacdZeroLevel = CreateConstantSeries(0);
        }

        protected override void OnCalculate(int index)
        {
            // index + 1 is the previous bar, as in the breakout system's bands. With OsMA at 0.4
            // after 0.3, the bar goes to OsMA_Up and OsMA_Down gets NaN. If either value is NaN,
            // both comparisons are false and neither series draws the bar.
            OsMA_Up[index] = If(OsMA[index] >= OsMA[index + 1], OsMA[index], double.NaN);
            OsMA_Down[index] = If(OsMA[index] < OsMA[index + 1], OsMA[index], double.NaN);

            // The values fall for two steps into index + 2 and rise for two steps after it, which
            // makes index + 2 the lowest of five bars. The trough is therefore reported two bars
            // after it forms. Example: 3, 2, 1, 2, 3 from index + 4 down to index sets LongSetup.
            // The sequence 3, 2, 1, 1, 3 does not, because ties fail the strict tests.
            LongSetup[index] = (OsMA[index] > OsMA[index + 1]) && (OsMA[index + 1] > OsMA[index + 2]) && (OsMA[index + 2] < OsMA[index + 3]) && (OsMA[index + 3] < OsMA[index + 4]);
            // Mirror image of the long test: rising into index + 2 and falling after it makes
            // index + 2 the highest of the five bars.
            ShortSetup[index] = (OsMA[index] < OsMA[index + 1]) && (OsMA[index + 1] < OsMA[index + 2]) && (OsMA[index + 2] > OsMA[index + 3]) && (OsMA[index + 3] > OsMA[index + 4]);

            // Same selection as the breakout system: raw setups under AlertForAll, otherwise
            // SignalRemove with the opposite setup as the second argument.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
              
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));
           
            SetBuySellTriggers(index);
        }
    }
}
