/*
 * Generates reversal trades on the double stochastic oscillator. A long entry needs the DSt and
 * DStD cross used for longs, with both lines under the oversold level at index or index + 1, plus
 * an optional bull-candle test; shorts mirror this against the overbought level with a bear-candle
 * test. Exits are the opposite cross. LongTradeAlert and ShortTradeAlert carry state between
 * calls: each call reads the flags left by the previous call, writes the four signal series, then
 * recomputes both flags with SignalFlag. The auto-trade series open a side only when it has no
 * position and close it only when it has one.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Double Stochastic Oscillator Reversal Cross System", "{314751A8-7CD7-4AC7-95BB-DCF4D0CD0947}", Format = "Double Stochastic Oscillator Reversal Cross System\r\nDSO (%K%,%Sl%,%Mt%) = %DSt%, DSO Signal (%D%,%MtD%) = %DStD%\r\nDSO OB/OS Levels = %DSOOBL% / %DSOOSL%", IsOverlay = false, Description = "Overview\r\n\r\nThis trading system uses the Double Stochastic Oscillator to generate signals for potential trading opportunities.\r\n\r\nThe signals are generated using the following logic:\r\n\r\nLong Entry = DSO crosses above its Signal Line while both are below the OverSold Level; optionally, a Bull Candle (Close price > Open price) Entry Filter can be applied\r\n\r\nLong Exit = DSO crosses below its Signal Line\r\n\r\nShort Entry = DSO crosses below its Signal Line while both are above the OverBought Level; optionally, a Bear Candle (Close price < Open price) Entry Filter can be applied\r\n\r\nShort Exit = DSO crosses above its Signal Line\r\n")]
    public class DoubleStochasticOscillatorReversalCrossSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
    {
        /// <summary>
        /// Assigned in OnInitialize and read through the DSt and DStD getters.
        /// </summary>
        private DoubleStochasticOscillatorIndicator _indicator;

        /// <summary>
        /// The close and open series are read only by the candle filters in OnCalculate.
        /// </summary>
        private IDataSeries C;

        private IDataSeries O;

        /// <summary>
        /// Recomputed at the end of each OnCalculate from LongSignal and LongExitSignal and read at
        /// the start of the next call, so results depend on the order of calls.
        /// </summary>
        private bool LongTradeAlert;

        /// <summary>
        /// The short counterpart of LongTradeAlert, built from ShortSignal and ShortExitSignal.
        /// </summary>
        private bool ShortTradeAlert;

        [Parameter("Double Stochastic Osc. %K Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        public int K { get; set; }

        [Parameter("Double Stochastic Osc. %K Slowing Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1, MaxValue = 9999)]
        public int Sl { get; set; }

        [Parameter("Double Stochastic Osc. %K Slowing Method", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Mt { get; set; }

        [Parameter("Double Stochastic Osc. %D Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1, MaxValue = 9999)]
        public int D { get; set; }

        [Parameter("Double Stochastic Osc. %D Method", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MtD { get; set; }

        /// <summary>
        /// The ranges keep the overbought level at 50 or above and the oversold level at 50 or
        /// below, so with both set to 50 the two zones meet.
        /// </summary>
        [Parameter("Double Stochastic Osc. OverBought Level", ParameterType.Integer, DefaultValue = 80, MinValue = 50, MaxValue = 100)]
        public int DSOOBL { get; set; }

        [Parameter("Double Stochastic Osc. OverSold Level", ParameterType.Integer, DefaultValue = 20, MinValue = 0, MaxValue = 50)]
        public int DSOOSL { get; set; }

        /// <summary>
        /// When set to No, the candle test is replaced by 1.0 in OnCalculate, so the
        /// close-versus-open comparison no longer limits long entries.
        /// </summary>
        [Parameter("Require Bull Candle for Long Entry?", ParameterType.Enumeration, DefaultValue = YesNo.Yes)]
        public YesNo BullCandleFilter { get; set; }

        [Parameter("Require Bear Candle for Short Entry?", ParameterType.Enumeration, DefaultValue = YesNo.Yes)]
        public YesNo BearCandleFilter { get; set; }

        [Output("DSO", Color = OutputColor.DarkBlue, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries DSt { get { return _indicator.DSt; } }

        [Output("DSO Signal Line", Color = OutputColor.DarkBlue, Thickness = 1, Style = LineStyle.Dash)]
        public IIndicatorDataSeries DStD { get { return _indicator.DStD; } }

        [Output("DSO OverBought Level", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries DStOBL { get; private set; }
        [Output("DSO OverSold Level", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries DStOSL { get; private set; }

        /// <summary>
        /// The override adds only the alert, trigger and up-arrow attributes; get and set forward
        /// to the base series.
        /// </summary>
        [Alert("Long entry signal detected! DSO crossed above its Signal Line while both were below the OverSold Level.", "others")]
        [Trigger("Long Entry Signal")]
        [Graphics(Symbol.ArrowUp, OutputColor.Black, SymbolLocation.Below, SymbolSize = SymbolSize.Normal)]
        public override ITriggerDataSeries LongSignal
        {
            get { return base.LongSignal; }
            set { base.LongSignal = value; }
        }

        /// <summary>
        /// Written on every call, but it can only be true while LongTradeAlert was set by the
        /// previous call.
        /// </summary>
        [Alert("Long exit signal detected! DSO crossed below its Signal Line.", "others")]
        [Trigger("Long Exit Signal")]
        [Graphics(Symbol.Exit, OutputColor.Blue, SymbolLocation.Above, SymbolSize = SymbolSize.Normal)]
        public ITriggerDataSeries LongExitSignal { get; set; }
        
        /// <summary>
        /// Same pattern as LongSignal: only the attributes are added, and the accessors forward to
        /// the base.
        /// </summary>
        [Alert("Short entry signal detected! DSO crossed above its Signal Line while both were above the OverBought Level.", "others")]
        [Trigger("Short Entry Signal")]
        [Graphics(Symbol.ArrowDown, OutputColor.Red, SymbolLocation.Above, SymbolSize = SymbolSize.Normal)]
        public override ITriggerDataSeries ShortSignal
        {
            get { return base.ShortSignal; }
            set { base.ShortSignal = value; }
        }

        [Alert("Short exit signal detected! DSO crossed above its Signal Line.", "others")]
        [Trigger("Short Exit Signal")]
        [Graphics(Symbol.Exit, OutputColor.Red, SymbolLocation.Below, SymbolSize = SymbolSize.Normal)]
        public ITriggerDataSeries ShortExitSignal { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Close and open feed the candle filters, which compare them at the same index.
            C = CreateSeries(DataSeriesType.Close);
            O = CreateSeries(DataSeriesType.Open);

            _indicator = CreateIndicator<DoubleStochasticOscillatorIndicator>(p =>
            {
                p.DPeriod = D;
                p.KPeriod = K;
                p.Mt = Mt;
                p.MtD = MtD;
                p.SlPeriod = Sl;
            });

            // The int levels are passed by value at initialization, so a later change to DSOOBL or
            // DSOOSL shows up only after OnInitialize runs again.
            DStOBL = CreateConstantSeries(DSOOBL);
            DStOSL = CreateConstantSeries(DSOOSL);

        }

        protected override void OnCalculate(int index)
        {
            //Calculate entry and exit signals
            bool bullCandleOS = LogicalExtension.ToBool(LogicalExtension.OR(LogicalExtension.Less(DSt[index + 1], DStOSL[index]), LogicalExtension.Less(DSt[index], DStOSL[index])));
            // With the line above, both DSt and DStD must be below the oversold level at index + 1
            // or at index. For example, with level 20, DSt values of 25 and 18 pass because one of
            // them is below.
            bool tdD3bullCandleOS = LogicalExtension.ToBool(LogicalExtension.OR(LogicalExtension.Less(DStD[index + 1], DStOSL[index]), LogicalExtension.Less(DStD[index], DStOSL[index])));
            // This is the same Cross(DSt, DStD) call the plain cross system uses for long entry.
            bool tdCrossDownD1 = All.Cross(DSt, DStD, index);
            // If BullCandleFilter is Yes, the entry needs close greater than open at index;
            // otherwise 1.0 is passed in place of the test.
            bool candleFilterBullLong = LogicalExtension.ToBool(If(BullCandleFilter == YesNo.Yes, LogicalExtension.Greater(C[index], O[index]), 1.0));
            bool bullEntry = bullCandleOS && tdD3bullCandleOS && tdCrossDownD1 && candleFilterBullLong;
            // The reverse-order cross, used as the long exit trigger and in the second clause of
            // ShortSignal.
            bool tdCrossUpD1 = All.Cross(DStD, DSt, index);

            // This mirrors the oversold test: either value of DSt above the overbought level
            // passes. For example, with level 80, values of 85 and 78 pass.
            bool bearCandleOB = LogicalExtension.ToBool(LogicalExtension.OR(LogicalExtension.Greater(DSt[index + 1], DStOBL[index]), LogicalExtension.Greater(DSt[index], DStOBL[index])));
            bool tdD3bearCandleOB = LogicalExtension.ToBool(LogicalExtension.OR(LogicalExtension.Greater(DStD[index + 1], DStOBL[index]), LogicalExtension.Greater(DStD[index], DStOBL[index])));
            // This is the same call as tdCrossUpD1, so ShortSignal below reduces to
            // ShortTradeAlert being clear and bearEntry holding.
            bool tdCrossDownD2 = All.Cross(DStD, DSt, index);
            // If BearCandleFilter is Yes, the entry needs close less than open; otherwise 1.0
            // stands in.
            bool candleFilterBearShort = LogicalExtension.ToBool(If(BearCandleFilter == YesNo.Yes, LogicalExtension.Less(C[index], O[index]), 1.0));
            bool bearEntry = bearCandleOB && tdD3bearCandleOB && tdCrossDownD2 && candleFilterBearShort;
            // This is the same call as tdCrossDownD1, so the second clause of LongSignal matches
            // bullEntry without the ShortTradeAlert test. LongSignal is therefore true exactly
            // when LongTradeAlert is clear and bullEntry holds.
            bool tdCrossUpD2 = All.Cross(DSt, DStD, index);

            //Generate Signals
            LongSignal[index] = (
                (!LongTradeAlert && !ShortTradeAlert && bullEntry) ||
                (!LongTradeAlert && tdCrossUpD2 && bullCandleOS && tdD3bullCandleOS && candleFilterBullLong));

            // With no long flag from the previous call, the exit is false even when the cross
            // occurs.
            LongExitSignal[index] = !LongTradeAlert ? false : tdCrossUpD1;

            // The short entry is written only while no short flag is set.
            ShortSignal[index] = (
                (!ShortTradeAlert && !LongTradeAlert && bearEntry) ||
                (!ShortTradeAlert && tdCrossUpD1 && bearCandleOB && tdD3bearCandleOB && candleFilterBearShort));

            // The short exit fires on tdCrossUpD2 only while ShortTradeAlert from the previous
            // call is set.
            ShortExitSignal[index] = !ShortTradeAlert ? false : tdCrossUpD2;

            //Track Signal State for Dependency Solution
            LongTradeAlert = ((IAnalysisToolsUtility)All).SignalFlag(LongSignal, LongExitSignal, index);
            // Both flags are updated only after all four signals for index are written, so this
            // call's signals used the previous call's flags.
            ShortTradeAlert = ((IAnalysisToolsUtility)All).SignalFlag(ShortSignal, ShortExitSignal, index);


            //Auto Trade
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];
            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];

        }

    }
}
