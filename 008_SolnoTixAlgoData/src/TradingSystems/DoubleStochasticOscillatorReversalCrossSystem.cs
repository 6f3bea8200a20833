/*
 * Turns a double stochastic oscillator and its signal line into long and short entry and exit
 * triggers, and from those into auto-trade orders. OnInitialize must run first: it builds the open
 * and close series, the oscillator indicator from the five oscillator parameters, and constant
 * series for the overbought and oversold levels. Each OnCalculate call tests level and crossing
 * conditions at index and index + 1, then writes the four triggers. It then updates two flags kept
 * in fields, which gate the triggers of the next call. Orders are raised only when the position
 * count reported by Trading allows them.
 */
#region Namespaces
using System.ComponentModel;
using System.Resources;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
#endregion //Namespaces
namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Double Stochastic Oscillator Reversal Cross System", "{314751A8-7CD7-4AC7-95BB-DCF4D0CD0947}",
        Format = "Double Stochastic Oscillator Reversal Cross System\n" +
                 "DSO (%K%,%Sl%,%Mt%) = %DSt%, DSO Signal (%D%,%MtD%) = %DStD%\n" +
                 "DSO OB/OS Levels = %DSOOBL% / %DSOOSL%",
        IsOverlay = false,
        Description = "Overview\n\n" +
                      "This trading system uses the Double Stochastic Oscillator to generate signals for potential trading opportunities.\n\n" +
                      "The signals are generated using the following logic:\n\n" +
                      "Long Entry = DSO crosses above its Signal Line while both are below the OverSold Level; optionally, a Bull Candle (Close price > Open price) Entry Filter can be applied\n\n" +
                      "Long Exit = DSO crosses below its Signal Line\n\n" +
                      "Short Entry = DSO crosses below its Signal Line while both are above the OverBought Level; optionally, a Bear Candle (Close price < Open price) Entry Filter can be applied\n\n" +
                      "Short Exit = DSO crosses above its Signal Line\n")]
    public class DoubleStochasticOscillatorReversalCrossSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
    {
        #region Private and Internal Class Level Variables

        /// <summary>
        /// Assigned in OnInitialize; the DSt and DStD getters dereference it, so reading them
        /// before initialization throws a NullReferenceException.
        /// </summary>
        DoubleStochasticOscillatorIndicator _indicator;
        IDataSeries C, O;
        /// <summary>
        /// Long and short state flags start as false. OnCalculate reads them before recomputing
        /// them, so each call's triggers depend on the state left by the previous call.
        /// </summary>
        bool LongTradeAlert;
        bool ShortTradeAlert;

        #endregion //Private and Internal Class Level Variables

        #region Properties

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
        /// The overbought range is 50 to 100 and the oversold range is 0 to 50, so the two ranges
        /// meet only at 50. With the defaults of 80 and 20, the short test zone lies well above the
        /// long one.
        /// </summary>
        [Parameter("Double Stochastic Osc. OverBought Level", ParameterType.Integer, DefaultValue = 80, MinValue = 50, MaxValue = 100)]
        public int DSOOBL { get; set; }

        [Parameter("Double Stochastic Osc. OverSold Level", ParameterType.Integer, DefaultValue = 20, MinValue = 0, MaxValue = 50)]
        public int DSOOSL { get; set; }

        [Parameter("Require Bull Candle for Long Entry?", ParameterType.Enumeration, DefaultValue = YesNo.No)]
        public YesNo BullCandleFilter { get; set; }

        [Parameter("Require Bear Candle for Short Entry?", ParameterType.Enumeration, DefaultValue = YesNo.No)]
        public YesNo BearCandleFilter { get; set; }


        [Output("DSO", Color = OutputColor.Azure, Thickness = 1, Style = LineStyle.Solid)]
        public virtual IIndicatorDataSeries DSt
        {
            get { return _indicator.DSt; }
        }

        [Output("DSO Signal Line", Color = OutputColor.Azure, Thickness = 1, Style = LineStyle.Dash)]
        public IIndicatorDataSeries DStD
        {
            get { return _indicator.DStD; }
        }

        /// <summary>
        /// Set in OnInitialize from DSOOBL through CreateConstantSeries; OnCalculate reads this
        /// series at index instead of the raw parameter.
        /// </summary>
        [Output("DSO OverBought Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries DStOBL { get; private set; }

        [Output("DSO OverSold Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries DStOSL { get; private set; }

        #region Triggers and Alerts

        [Trigger("Long Entry Signal")]
        [Alert("Long entry signal detected! DSO crossed above its Signal Line while both were below the OverSold Level.", "others")]
        public override ITriggerDataSeries LongSignal
        {
            get
            {
                return base.LongSignal;
            }

            set
            {
                base.LongSignal = value;
            }
        }


        /// <summary>
        /// Written only while LongTradeAlert is true, so a long exit needs a long state left by an
        /// earlier call.
        /// </summary>
        [Trigger("Long Exit Signal")]
        [Alert("Long exit signal detected! DSO crossed below its Signal Line.", "others")]
        public ITriggerDataSeries LongExitSignal { get; set; }

        [Trigger("Short Entry Signal")]
        [Alert("Short entry signal detected! DSO crossed above its Signal Line while both were above the OverBought Level.", "others")]
        public override ITriggerDataSeries ShortSignal
        {
            get
            {
                return base.ShortSignal;
            }

            set
            {
                base.ShortSignal = value;
            }
        }


        [Trigger("Short Exit Signal")]
        [Alert("Short exit signal detected! DSO crossed above its Signal Line.", "others")]
        public ITriggerDataSeries ShortExitSignal { get; set; }


        #endregion //Triggers

        #endregion //Properties

        #region Methods

        protected override void OnInitialize()
        {
            // INITIALIZE THE BASE CLASS ==================================================
            base.OnInitialize();

            // CREATE DATA SERIES =========================================================
            C = CreateSeries(DataSeriesType.Close);
            O = CreateSeries(DataSeriesType.Open);

            // INITIALIZE THE INDICATORS ==================================================
            _indicator = CreateIndicator<DoubleStochasticOscillatorIndicator>(p =>
            {
                // The indicator receives the period and method parameters once, at creation in
                // OnInitialize.
                p.DPeriod = D;
                p.KPeriod = K;
                p.Mt = Mt;
                p.MtD = MtD;
                p.SlPeriod = Sl;
            });

            DStOBL = CreateConstantSeries(DSOOBL);
            DStOSL = CreateConstantSeries(DSOOSL);
        }


        protected override void OnCalculate(int index)
        {
            // CONDITIONAL EXPRESSIONS ====================================================
            var LongDStoch0 = DSt[index + 1] < DStOSL[index] || DSt[index] < DStOSL[index];
            // Together with the line above, each level test passes if the series is below the
            // oversold level at either index or index + 1. This lets a crossing that ends just
            // above the level still qualify; for example, with level 20, DSt at 18 for index + 1
            // and 23 for index gives true.
            var LongDStochSMA0 = DStD[index + 1] < DStOSL[index] || DStD[index] < DStOSL[index];
            // LongExit below makes the same All.Cross call with the arguments swapped. ShortCross
            // repeats the LongExit call and ShortExit repeats this one, so one crossing can both
            // end a position on one side and open the other.
            var LongCrossUp = All.Cross(DSt, DStD, index);
            // With the filter off, this test is simply true. With it on, a bar whose close equals
            // its open fails, because the comparison is strict.
            var LongBullCandle = BullCandleFilter == YesNo.Yes ? C[index] > O[index] : true;
            var AllLongsTrue = LongDStoch0 && LongDStochSMA0 && LongCrossUp && LongBullCandle;

            var LongExit = All.Cross(DStD, DSt, index);

            // These tests mirror the long ones above the overbought level. For example, with level
            // 80, DSt at 83 for index + 1 and 78 for index passes.
            var ShortDStoch0 = DSt[index + 1] > DStOBL[index] || DSt[index] > DStOBL[index];
            var ShortDStochSMA0 = DStD[index + 1] > DStOBL[index] || DStD[index] > DStOBL[index];
            var ShortCross = All.Cross(DStD, DSt, index);
            var ShortBearCandle = BearCandleFilter == YesNo.Yes ? C[index] < O[index] : true;
            var AllShortsTrue = ShortDStoch0 && ShortDStochSMA0 && ShortCross && ShortBearCandle;

            // ShortExit is the same call as LongCrossUp, so the second clause of LongSignal below
            // reduces to !LongTradeAlert && AllLongsTrue, which also covers the first clause. A
            // long entry therefore needs only the absence of a long state; an open short state
            // does not block it.
            var ShortExit = All.Cross(DSt, DStD, index);

            // GENERATE TRIGGER DATA SERIES ===============================================
            LongSignal[index] = 
                    (!LongTradeAlert && !ShortTradeAlert && AllLongsTrue) ||
                    (!LongTradeAlert && ShortExit && LongDStoch0 && LongDStochSMA0 && LongBullCandle);

            // Exits fire only while the matching flag from the previous call is set.
            LongExitSignal[index] = LongTradeAlert && LongExit;

            // LongExit is the same call as ShortCross, so, mirroring LongSignal, this reduces to
            // !ShortTradeAlert && AllShortsTrue whatever LongTradeAlert holds.
            ShortSignal[index] =
                (!ShortTradeAlert && !LongTradeAlert && AllShortsTrue) ||
                (!ShortTradeAlert && LongExit && ShortDStoch0 && ShortDStochSMA0 && ShortBearCandle);

            // The flags are recomputed only after all four triggers are written. This way, this
            // bar's triggers are judged against the earlier state, and SignalFlag can read the
            // triggers just set at index.
            ShortExitSignal[index] = ShortTradeAlert && ShortExit;

            // SET THE FLAGS FOR SIGNAL ALERTS ============================================
            LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
            ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);

            // AUTO TRADE METHODS =========================================================
            OpenBuy[index] = base.Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            // Each order needs both its trigger and a position count: an open only when Trading
            // reports no position on that side, and a close only when it reports at least one. A
            // repeated entry trigger therefore raises no open while a position on that side
            // exists.
            CloseBuy[index] = base.Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];
            OpenSell[index] = base.Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = base.Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }

        #endregion //Methods
    }
}
