/*
 * Trades crosses among an RSI series and a fast and a slow moving average of that RSI.
 * OnInitialize builds the RSI indicator from pr and tpr, plus three constant level lines.
 * OnCalculate then fills both averages for each bar and evaluates the four user-selected cross
 * conditions. It turns them into entry and exit signals, gated by two flags carried over from the
 * previous call. Supplemental cross triggers and the OpenBuy, CloseBuy, OpenSell and CloseSell
 * series are written last, from those results.
 */
using System;
using System.Linq;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.TradingSystems
{
    #region Class RSIMovingAveragesCrossSystem

    /// <summary>
    /// Format and Description take the two constants declared just below.
    /// </summary>
    [TradingSystem("RSI Moving Averages Cross System", "{26371A6C-4B01-4D4E-8613-7FFB5FD7F603}", IsOverlay = false, Description = systemDescription, Format = systemFormat)]
    public class RSIMovingAveragesCrossSystem : TradableTradingSystem, INotAlwaysInTheMarket
    {
        #region Constants
        /// <summary>
        /// Each %name% placeholder matches a property of this class (pr, tpr, RSIndex, fmaperiods,
        /// fmatype, FastRsiMa, smaperiods, smatype, SlowRsiMa), so renaming one of those properties
        /// means editing this text too.
        /// </summary>
        private const string systemFormat = @"RSI Moving Averages Cross System
RSI (%pr%,%tpr%) = %RSIndex%
Fast RSI MA (%fmaperiods%,%fmatype%) = %FastRsiMa%
Slow RSI MA (%smaperiods%,%smatype%) = %SlowRsiMa%";

        /// <summary>
        /// The supplemental alert setting described here is the SDS property. The supplemental
        /// triggers it gates are never copied into OpenBuy, CloseBuy, OpenSell or CloseSell in
        /// OnCalculate.
        /// </summary>
        private const string systemDescription = @"Overview

This trading system uses the Relative Strength Index (RSI) and fast/slow moving averages of the Relative Strength Index (RSI) to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Your choice of: RSI crosses above Fast RSI MA OR RSI crosses above Slow RSI MA OR Fast RSI MA crosses above Slow RSI MA

Long Exit = Your choice of: RSI crosses below Fast RSI MA OR RSI crosses below Slow RSI MAOR Fast RSI MA crosses below Slow RSI MA

Short Entry = Your choice of: RSI crosses below Fast RSI MA OR RSI crosses below Slow RSI MA OR Fast RSI MA crosses below Slow RSI MA

Short Exit = Your choice of: RSI crosses above Fast RSI MA OR RSI crosses above Slow RSI MA OR Fast RSI MA crosses above Slow RSI MA

Note: This trading system`s ""Provide Supplemental Alert Signals?"" setting lets you choose to show/hide additional potential entry signals. These supplemental entry signals generate alerts only; they are not considered for automated trading while the system is running in Auto-Trade Mode.
";
        #endregion

        #region Field
        /// <summary>
        /// Created in OnInitialize. RSIndex reads through it, so both RSIndex and OnCalculate
        /// dereference null if used before initialization.
        /// </summary>
        private RelativeStrengthIndexIndicator _indicator;
        /// <summary>
        /// Position flags carried from one OnCalculate call to the next. The signal logic reads
        /// them as the state after the previous bar, and they are overwritten only after all four
        /// signals for the current bar are set.
        /// </summary>
        private bool _shortTradeAlert;
        /// <summary>
        /// Long-side counterpart of _shortTradeAlert, also written to LongTradeAlert on each bar.
        /// </summary>
        private bool _longTradeAlert;
        #endregion

        #region Parameter
        /// <summary>
        /// Read only once, in OnInitialize, where it is copied into the indicator's Price.
        /// </summary>
        [Parameter("RSI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice)]
        [SystemProperty("Select the data source that the RSI should use for its calculations.")]
        public DataSeriesType pr { get; set; }

        /// <summary>
        /// Copied into the indicator's Tpr in OnInitialize. The attribute bounds it to 1 through
        /// 9999, with a default of 14.
        /// </summary>
        [Parameter("RSI Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        [SystemProperty("Select the RSI periods setting.")]
        public int tpr { get; set; }

        /// <summary>
        /// Period count for the All.Mov call that fills FastRsiMa. Nothing requires it to be
        /// smaller than smaperiods, so fast and slow are only labels for the two settings.
        /// </summary>
        [Parameter("Fast RSI MA Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        [SystemProperty("Select the fast RSI Moving Average periods setting.")]
        public int fmaperiods { get; set; }

        [Parameter("Fast RSI MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        [SystemProperty("Select the fast RSI Moving Average type.")]
        public MovingAverageType fmatype { get; set; }

        [Parameter("Slow RSI MA Periods", ParameterType.Integer, DefaultValue = 30, MinValue = 1, MaxValue = 9999)]
        [SystemProperty("Select the slow RSI Moving Average periods setting.")]
        public int smaperiods { get; set; }

        [Parameter("Slow RSI MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        [SystemProperty("Select the slow RSI Moving Average type.")]
        public MovingAverageType smatype { get; set; }

        /// <summary>
        /// Chooses the cross used for lecbuy. The two RSI-based values test RSI against one
        /// average, and every other value falls through to the average-over-average cross.
        /// </summary>
        [Parameter("Choose Long Entry Condition...", ParameterType.Enumeration, DefaultValue = LongEntryConditionType.FastRSIMAAboveSlowRSIMA)]
        [SystemProperty("Select the condition to use for the system`s long entry signals.")]
        public LongEntryConditionType LEntryC { get; set; }

        /// <summary>
        /// Typed as ShortEntryConditionType because a long exit picks from the same downward
        /// crosses as a short entry. OnCalculate evaluates both with the same argument order, so
        /// equal LExitC and SEntryC settings yield identical lcecsell and recsell.
        /// </summary>
        [Parameter("Choose Long Exit Condition...", ParameterType.Enumeration, DefaultValue = ShortEntryConditionType.FastRSIMABelowSlowRSIMA)]
        [SystemProperty("Select the condition to use for the system`s long exit signals.")]
        public ShortEntryConditionType LExitC { get; set; }

        [Parameter("Choose Short Entry Condition...", ParameterType.Enumeration, DefaultValue = ShortEntryConditionType.FastRSIMABelowSlowRSIMA)]
        [SystemProperty("Select the condition to use for the system`s short entry signals.")]
        public ShortEntryConditionType SEntryC { get; set; }

        /// <summary>
        /// Likewise typed as LongEntryConditionType. With the defaults, SExitC equals LEntryC, so
        /// the cross that exits a short is the same one that enters a long on that bar.
        /// </summary>
        [Parameter("Choose Short Exit Condition....", ParameterType.Enumeration, DefaultValue = LongEntryConditionType.FastRSIMAAboveSlowRSIMA)]
        [SystemProperty("Select the condition to use for the system`s short exit signals.")]
        public LongEntryConditionType SExitC { get; set; }


        /// <summary>
        /// The supplemental cross triggers below fire only when this is Yes.
        /// </summary>
        [Parameter("Provide Supplemental Alert Signals?", ParameterType.Enumeration, DefaultValue = YesNo.Yes)]
        [SystemProperty("Select whether or not to provide supplemental alert (entry) signals.")]
        public YesNo SDS { get; set; }

        #endregion

        #region Output
        /// <summary>
        /// Read-only view of the indicator's series; unlike the two averages below, this class
        /// never writes it.
        /// </summary>
        [Output("RSI", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Teal)]
        [SystemDataSeries("Displays the RSI indicator as part of this trading system.")]
        public IIndicatorDataSeries RSIndex => _indicator.RsIndex;

        /// <summary>
        /// Written bar by bar in OnCalculate and then read back by All.Cross, so each bar's value
        /// must be stored before the cross conditions are evaluated.
        /// </summary>
        [Output("RSI Fast MA", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Blue)]
        [SystemDataSeries("Displays the RSI fast moving average as part of this trading system.")]
        public IIndicatorDataSeries FastRsiMa { get; set; }

        [Output("RSI Slow MA", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Red)]
        [SystemDataSeries("Displays the RSI slow moving average as part of this trading system.")]
        public IIndicatorDataSeries SlowRsiMa { get; set; }

        /// <summary>
        /// Constant 70, set in OnInitialize. The three level series are only drawn and take no part
        /// in any signal.
        /// </summary>
        [Output("RSI OB Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        [SystemDataSeries("Displays the RSI OverBought level as part of this trading system.")]
        public IDataSeries RSIOBLevel { get; private set; }

        [Output("RSI Middle Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Gray)]
        [SystemDataSeries("Displays the RSI Middle level as part of this trading system.")]
        public IDataSeries RSIMidLevel { get; private set; }

        [Output("RSI OS Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        [SystemDataSeries("Displays the RSI OverSold level as part of this trading system.")]
        public IDataSeries RSIOSLevel { get; private set; }


        /// <summary>
        /// Set only while no long is flagged. It is copied into OpenBuy only when the trading
        /// interface reports no open buy position.
        /// </summary>
        [Trigger("Long Entry Signal")]
        [Alert("Long entry signal detected! Your specified RSI Moving Averages condition has been met.", "others")]
        [SystemDataSeries("Long entry signals from this trading system.")]
        public ITriggerDataSeries LongEntrySignal { get; set; }

        [Trigger("Long Exit Signal")]
        [Alert("Long exit signal detected! Your specified RSI Moving Averages condition has been met.", "others")]
        [SystemDataSeries("Long exit signals from this trading system.")]
        public ITriggerDataSeries LongExitSignal { get; set; }

        [Trigger("Short Entry Signal")]
        [Alert("Short entry signal detected! Your specified RSI Moving Averages condition has been met.", "others")]
        [SystemDataSeries("Short entry signals from this trading system.")]
        public ITriggerDataSeries ShortEntrySignal { get; set; }

        [Trigger("Short Exit Signal")]
        [Alert("Short exit signal detected! Your specified RSI Moving Averages condition has been met.", "others")]
        [SystemDataSeries("Short exit signals from this trading system.")]
        public ITriggerDataSeries ShortExitSignal { get; set; }

        /// <summary>
        /// Supplemental upward cross of RSI over the fast average, computed whatever LEntryC or
        /// SExitC selects.
        /// </summary>
        [Trigger("RSI - Fast RSI MA UpCross")]
        [Alert("RSI crossed above Fast RSI MA.", "others")]
        [SystemDataSeries("Indicates the RSI above Fast RSI MA cross condition for this trading system.")]
        public ITriggerDataSeries RSIndex_FastRsiMa_UpCross { get; set; }

        [Trigger("RSI - Slow RSI MA UpCross")]
        [Alert("RSI crossed above Slow RSI MA.", "others")]
        [SystemDataSeries("Indicates the RSI above Slow RSI MA cross condition for this trading system.")]
        public ITriggerDataSeries RSIndex_SlowRsiMa_UpCross { get; set; }

        [Trigger("Fast / Slow RSI MA UpCross")]
        [Alert("Fast RSI MA crossed above Slow RSI MA.", "others")]
        [SystemDataSeries("Indicates the Fast RSI MA above Slow RSI MA cross condition for this trading system.")]
        public ITriggerDataSeries FastRsiMa_SlowRsiMa_UpCross { get; set; }

        [Trigger("FastRSI - Fast RSI MA DownCross")]
        [Alert("RSI crossed below Fast RSI MA.", "others")]
        [SystemDataSeries("Indicates the RSI below Fast RSI MA cross condition for this trading system.")]
        public ITriggerDataSeries RSIndex_FastRsiMa_DownCross { get; set; }

        [Trigger("RSI - Slow RSI MA DownCross")]
        [Alert("RSI crossed below Slow RSI MA.", "others")]
        [SystemDataSeries("Indicates the RSI below Slow RSI MA cross condition for this trading system.")]
        public ITriggerDataSeries RSIndex_SlowRsiMa_DownCross { get; set; }

        [Trigger("Fast / Slow RSI MA DownCross")]
        [Alert("Fast RSI MA crossed below Slow RSI MA.", "others")]
        [SystemDataSeries("Indicates the Fast RSI MA below Slow RSI MA cross condition for this trading system.")]
        public ITriggerDataSeries FastRsiMa_SlowRsiMa_DownCross { get; set; }

        //Trend
        [Trigger("Long Trade Active")]
        [Trend(Symbol.ArrowUp, OutputColor.Blue, Pattern = FillPattern.Solid, SymbolColor = OutputColor.White, ShowVerticalLines = true)]
        [SystemDataSeries("Indicates the current system`s trend.")]
        public ITriggerDataSeries LongTradeAlert { get; set; }

        /// <summary>
        /// Mirrors _shortTradeAlert bar by bar, as LongTradeAlert mirrors the long flag.
        /// </summary>
        [Trigger("Short Trade Active ")]
        [Trend(Symbol.ArrowUp, OutputColor.Red, Pattern = FillPattern.Solid, SymbolColor = OutputColor.White, ShowVerticalLines = true)]
        [SystemDataSeries("Indicates the current system`s trend.")]
        public ITriggerDataSeries ShortTradeAlert { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Calls the base first, then creates the RSI indicator and the three constant level series
        /// once; OnCalculate relies on all of them existing.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The lambda copies pr and tpr into the indicator's parameters at creation time.
            _indicator = this.CreateIndicator<RelativeStrengthIndexIndicator>(p =>
            {
                p.Price = this.pr;
                p.Tpr = this.tpr;
            });
            // These three levels are fixed at 70, 30 and 50 here rather than taken from
            // parameters.
            this.RSIOBLevel = this.CreateConstantSeries(70);
            this.RSIOSLevel = this.CreateConstantSeries(30);
            this.RSIMidLevel = this.CreateConstantSeries(50);
        }

        /// <summary>
        /// Order within this method matters. Both averages are stored before any cross is tested.
        /// The four signals are computed from the previous bar's flags before those flags are
        /// updated. The order series are set last, from the finished signals.
        /// </summary>
        protected override void OnCalculate(int index)
        {
            // Averages RSIndex itself, not price, over fmaperiods using the fmatype method.
            FastRsiMa[index] = All.Mov(index, RSIndex, this.fmaperiods, this.fmatype);

            SlowRsiMa[index] = All.Mov(index, RSIndex, this.smaperiods, this.smatype);

            // Nested choice: RSIAboveFastRSIMA tests RSI against the fast average,
            // RSIAboveSlowRSIMA tests RSI against the slow one. Any other value, such as the
            // default FastRSIMAAboveSlowRSIMA, tests fast against slow.
            var lecbuy = LEntryC == LongEntryConditionType.RSIAboveFastRSIMA ? All.Cross(RSIndex, FastRsiMa, index) : LEntryC == LongEntryConditionType.RSIAboveSlowRSIMA ? All.Cross(RSIndex, SlowRsiMa, index) : All.Cross(FastRsiMa, SlowRsiMa, index);

            // Downward counterpart of the entry choice: the same All.Cross call with the two
            // series swapped. For RSIBelowFastRSIMA, the fast average comes first and RSI second.
            var lcecsell = LExitC == ShortEntryConditionType.RSIBelowFastRSIMA ? All.Cross(FastRsiMa, RSIndex, index) : LExitC == ShortEntryConditionType.RSIBelowSlowRSIMA ? All.Cross(SlowRsiMa, RSIndex, index) : All.Cross(SlowRsiMa, FastRsiMa, index);

            // Same three choices and argument order as the long exit; only the selecting property
            // differs.
            var recsell = SEntryC == ShortEntryConditionType.RSIBelowFastRSIMA ? All.Cross(FastRsiMa, RSIndex, index) : SEntryC == ShortEntryConditionType.RSIBelowSlowRSIMA ? All.Cross(SlowRsiMa, RSIndex, index) : All.Cross(SlowRsiMa, FastRsiMa, index);



            // Same three upward choices as the long entry, selected by SExitC.
            var secbuy = SExitC == LongEntryConditionType.RSIAboveFastRSIMA ? All.Cross(RSIndex, FastRsiMa, index) : SExitC == LongEntryConditionType.RSIAboveSlowRSIMA ? All.Cross(RSIndex, SlowRsiMa, index) : All.Cross(FastRsiMa, SlowRsiMa, index);

            // The first clause enters from flat. The second enters while a short is flagged, but
            // only when the short exit cross fires on the same bar. Example with defaults: a short
            // is flagged and the fast average crosses above the slow one. Then secbuy and lecbuy
            // are both true, and this bar gets both LongEntrySignal and ShortExitSignal. While a
            // long is flagged, neither clause can be true, so repeated crosses do not re-enter.
            LongEntrySignal[index] = ((!_longTradeAlert & !_shortTradeAlert) && lecbuy) || (!_longTradeAlert && secbuy && lecbuy);

            // Fires only while a long is flagged from the previous bar, so an exit cross while
            // flat or short sets nothing here.
            LongExitSignal[index] = (_longTradeAlert && lcecsell);

            // Mirror of the long entry: from flat on recsell, or from a flagged long when lcecsell
            // fires on the same bar.
            ShortEntrySignal[index] = ((!_shortTradeAlert && !_longTradeAlert) && recsell) || (!_shortTradeAlert && lcecsell && recsell);

            ShortExitSignal[index] = (_shortTradeAlert && secbuy);

            // Flags are recomputed from the just-written entry and exit series at this index and
            // are read by the next call. These lines must stay after the four signal lines, or the
            // signals would see the current bar's own state.
            _longTradeAlert = All.SignalFlag(LongEntrySignal, LongExitSignal, index);
            _shortTradeAlert = All.SignalFlag(ShortEntrySignal, ShortExitSignal, index);

            LongTradeAlert[index] = _longTradeAlert;
            ShortTradeAlert[index] = _shortTradeAlert;


            // Each supplemental trigger tests one fixed cross, independent of LEntryC and SExitC.
            // A supplemental trigger may therefore name a different cross from the one that
            // produced the main signal.
            RSIndex_FastRsiMa_UpCross[index] = (this.SDS == YesNo.Yes && (!LongEntrySignal[index] || !ShortExitSignal[index]) && All.Cross(RSIndex, FastRsiMa, index));
            RSIndex_SlowRsiMa_UpCross[index] = (this.SDS == YesNo.Yes && (!LongEntrySignal[index] || !ShortExitSignal[index]) && All.Cross(RSIndex, SlowRsiMa, index));
            FastRsiMa_SlowRsiMa_UpCross[index] = (this.SDS == YesNo.Yes && (!LongEntrySignal[index] || !ShortExitSignal[index]) && All.Cross(FastRsiMa, SlowRsiMa, index));

            // Downward supplemental crosses use the swapped argument order of the exit and short
            // entry conditions.
            RSIndex_FastRsiMa_DownCross[index] = (this.SDS == YesNo.Yes && (!ShortEntrySignal[index] || !LongExitSignal[index]) && All.Cross(FastRsiMa, RSIndex, index));
            RSIndex_SlowRsiMa_DownCross[index] = (this.SDS == YesNo.Yes && (!ShortEntrySignal[index] || !LongExitSignal[index]) && All.Cross(SlowRsiMa, RSIndex, index));
            FastRsiMa_SlowRsiMa_DownCross[index] = (this.SDS == YesNo.Yes && (!ShortEntrySignal[index] || !LongExitSignal[index]) && All.Cross(SlowRsiMa, FastRsiMa, index));

            // Orders follow the trading interface's position counts, not the internal flags. A
            // long entry signal opens a buy only when none is open, and an exit closes only when
            // at least one buy exists.
            this.OpenBuy[index] = this.Trading.GetBuyPositionCount() == 0 && LongEntrySignal[index];
            this.CloseBuy[index] = this.Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];
            // The short side uses sell position counts in the same way.
            this.OpenSell[index] = this.Trading.GetSellPositionCount() == 0 && ShortEntrySignal[index];
            this.CloseSell[index] = this.Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }
    }


        #endregion
    #endregion
}
