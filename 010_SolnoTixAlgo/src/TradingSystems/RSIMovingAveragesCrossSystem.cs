/*
 * Builds an RSI, a fast and a slow moving average of that RSI, and fixed 70/50/30 reference lines.
 * It then turns user-chosen crosses among the three lines into long and short entry and exit
 * signals. Each bar computes both averages first and evaluates the four chosen crosses. It
 * combines them with two flags, carried over from the previous call, that mark whether a long or
 * short trade is active. The flags are refreshed only after the signals are set, so each bar's
 * signals see the prior state. Optional supplemental cross alerts follow, and the entry and exit
 * signals drive the auto-trade order flags.
 */
using System;

using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("RSI Moving Averages Cross System", "{26371A6C-4B01-4D4E-8613-7FFB5FD7F603}", IsOverlay = false, Format = "RSI Moving Averages Cross System\r\nRSI (%pr%,%tpr%) = %RSIndex%\r\nFast RSI MA (%fmaperiods%,%fmatype%) = %FastRsiMa%\r\nSlow RSI MA (%smaperiods%,%smatype%) = %SlowRsiMa%",
        Description = @"Overview

This trading system uses the Relative Strength Index (RSI) and fast/slow moving averages of the Relative Strength Index (RSI) to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Your choice of: RSI crosses above Fast RSI MA OR RSI crosses above Slow RSI MA OR Fast RSI MA crosses above Slow RSI MA

Long Exit = Your choice of: RSI crosses below Fast RSI MA OR RSI crosses below Slow RSI MAOR Fast RSI MA crosses below Slow RSI MA

Short Entry = Your choice of: RSI crosses below Fast RSI MA OR RSI crosses below Slow RSI MA OR Fast RSI MA crosses below Slow RSI MA

Short Exit = Your choice of: RSI crosses above Fast RSI MA OR RSI crosses above Slow RSI MA OR Fast RSI MA crosses above Slow RSI MA

Note: This trading system`s ""Provide Supplemental Alert Signals?"" setting lets you choose to show/hide additional potential entry signals. These supplemental entry signals generate alerts only; they are not considered for automated trading while the system is running in Auto-Trade Mode.
")]
    public class RSIMovingAveragesCrossSystem : TradableTradingSystem, INotAlwaysInTheMarket
    {
        /// <summary>
        /// Assigned in OnInitialize, and the RSIndex output reads straight through it, so RSIndex
        /// has no value before initialization.
        /// </summary>
        private RelativeStrengthIndexIndicator _indicator;

        #region "Inputs"

        [Parameter("RSI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType pr { get; set; }

        [Parameter("RSI Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int tpr { get; set; }

        [Parameter("Fast RSI MA Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        public int fmaperiods { get; set; }

        [Parameter("Fast RSI MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType fmatype { get; set; }

        [Parameter("Slow RSI MA Periods", ParameterType.Integer, DefaultValue = 30, MinValue = 1, MaxValue = 9999)]
        public int smaperiods { get; set; }

        [Parameter("Slow RSI MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType smatype { get; set; }

        [Parameter("Choose Long Entry Condition...", ParameterType.Enumeration, DefaultValue = LongEntryConditionType.FastRSIMAAboveSlowRSIMA)]
        public LongEntryConditionType LEntryC { get; set; }

        /// <summary>
        /// Long exits choose from the short-entry enum and short exits from the long-entry enum, so
        /// each exit picks among the same down-crosses or up-crosses as the opposite entry.
        /// </summary>
        [Parameter("Choose Long Exit Condition...", ParameterType.Enumeration, DefaultValue = ShortEntryConditionType.FastRSIMABelowSlowRSIMA)]
        public ShortEntryConditionType LExitC { get; set; }   

        [Parameter("Choose Short Entry Condition...", ParameterType.Enumeration, DefaultValue = ShortEntryConditionType.FastRSIMABelowSlowRSIMA)]
        public ShortEntryConditionType SEntryC { get; set; }  

        [Parameter("Choose Short Exit Condition....", ParameterType.Enumeration, DefaultValue = LongEntryConditionType.FastRSIMAAboveSlowRSIMA)]
        public LongEntryConditionType SExitC { get; set; }

        /// <summary>
        /// Enables only the six small supplemental cross triggers; they never feed the entry, exit
        /// or order flags.
        /// </summary>
        [Parameter("Provide Supplemental Alert Signals?", ParameterType.Enumeration, DefaultValue = YesNo.No)]
        public YesNo SDS { set; get; }

        #endregion
        #region "Outputs"
        [Output("RSI", Color = OutputColor.Aqua, Thickness = 2, Style = LineStyle.Solid)]
        public IIndicatorDataSeries RSIndex { get { return _indicator.RsIndex; } }

        [Output("RSI Fast MA", Color = OutputColor.Blue, Thickness = 2, Style = LineStyle.Solid)]
        public IIndicatorDataSeries FastRsiMa { get; set; }

        [Output("RSI Slow MA", Color = OutputColor.Red, Thickness = 2, Style = LineStyle.Solid)]
        public IIndicatorDataSeries SlowRsiMa { get; set; }

        /// <summary>
        /// These three level series are filled once in OnInitialize from fixed constants, not from
        /// any input.
        /// </summary>
        [Output("RSI OB Level", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries RSIOBLevel { get; private set; }

        [Output("RSI Middle Level", Color = OutputColor.Grey, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries RSIMidLevel { get; private set; }

        [Output("RSI OS Level", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Dash)]
        public IDataSeries RSIOSLevel { get; private set; }

        [Graphics(Symbol.ArrowUp, OutputColor.Blue, SymbolLocation.Below)]
        [Trigger("Long Entry Signal")]
        [Alert("Long entry signal detected! Your specified RSI Moving Averages condition has been met.", "others")]
        public ITriggerDataSeries LongEntrySignal { get; set; }

        [Graphics(Symbol.Exit, OutputColor.Blue, SymbolLocation.Above)]
        [Trigger("Long Exit Signal")]
        [Alert("Long exit signal detected! Your specified RSI Moving Averages condition has been met.", "others")]
        public ITriggerDataSeries LongExitSignal { get; set; }

        [Graphics(Symbol.ArrowDown, OutputColor.Red, SymbolLocation.Above)]
        [Trigger("Short Entry Signal")]
        [Alert("Short entry signal detected! Your specified RSI Moving Averages condition has been met.", "others")]
        public ITriggerDataSeries ShortEntrySignal { get; set; }

        [Graphics(Symbol.Exit, OutputColor.Red, SymbolLocation.Below)]
        [Trigger("Short Exit Signal")]
        [Alert("Short exit signal detected! Your specified RSI Moving Averages condition has been met.", "others")]
        public ITriggerDataSeries ShortExitSignal { get; set; }

        [Graphics(Symbol.ArrowUp, OutputColor.LightBlue, SymbolLocation.Below, SymbolSize = SymbolSize.Small)]
        [Trigger("RSI - Fast RSI MA UpCross")]
        [Alert("RSI crossed above Fast RSI MA.", "others")]
        public ITriggerDataSeries RSIndex_FastRsiMa_UpCross { get; set; }

        [Graphics(Symbol.ArrowUp, OutputColor.Blue, SymbolLocation.Below, SymbolSize = SymbolSize.Small)]
        [Trigger("RSI - Slow RSI MA UpCross")]
        [Alert("RSI crossed above Slow RSI MA.", "others")]
        public ITriggerDataSeries RSIndex_SlowRsiMa_UpCross { get; set; }

        [Graphics(Symbol.ArrowUp, OutputColor.DarkBlue, SymbolLocation.Below, SymbolSize = SymbolSize.Small)]
        [Trigger("Fast / Slow RSI MA UpCross")]
        [Alert("Fast RSI MA crossed above Slow RSI MA.", "others")]
        public ITriggerDataSeries FastRsiMa_SlowRsiMa_UpCross { get; set; }

        [Graphics(Symbol.ArrowDown, OutputColor.LightRed, SymbolLocation.Above, SymbolSize = SymbolSize.Small)]
        [Trigger("FastRSI - Fast RSI MA DownCross")]
        [Alert("RSI crossed below Fast RSI MA.", "others")]
        public ITriggerDataSeries RSIndex_FastRsiMa_DownCross { get; set; }

        [Graphics(Symbol.ArrowDown, OutputColor.Red, SymbolLocation.Above, SymbolSize = SymbolSize.Small)]
        [Trigger("RSI - Slow RSI MA DownCross")]
        [Alert("RSI crossed below Slow RSI MA.", "others")]
        public ITriggerDataSeries RSIndex_SlowRsiMa_DownCross { get; set; }

        [Graphics(Symbol.ArrowDown, OutputColor.DarkRed, SymbolLocation.Above, SymbolSize = SymbolSize.Small)]
        [Trigger("Fast / Slow RSI MA DownCross")]
        [Alert("Fast RSI MA crossed below Slow RSI MA.", "others")]
        public ITriggerDataSeries FastRsiMa_SlowRsiMa_DownCross { get; set; }

        [Trend(Symbol.ArrowUp, OutputColor.Blue, Pattern = FillPatern.Solid, ShowVerticalLines = true, SymbolColor = OutputColor.White)]
        [Trigger("Long Trade Active")]
        public ITriggerDataSeries LongTradeAlert { get; set; }

        [Trend(Symbol.ArrowUp, OutputColor.Red, Pattern = FillPatern.Solid, ShowVerticalLines = true, SymbolColor = OutputColor.White)]
        [Trigger("Short Trade Active ")]
        public ITriggerDataSeries ShortTradeAlert { get; set; }

        #endregion

        /// <summary>
        /// Trade-state flags kept between OnCalculate calls. They are read while building this
        /// bar's signals, then overwritten from All.SignalFlag at the end of the same call.
        /// </summary>
        private bool _shortTradeAlert;
        private bool _longTradeAlert;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Only the price series and RSI period are forwarded; the moving-average inputs are
            // applied later, in OnCalculate, through All.Mov.
            _indicator = CreateIndicator<RelativeStrengthIndexIndicator>(p => 
            { 
                p.Price = pr;
                p.Tpr = tpr; 
            });

            // The overbought, oversold and middle values are hard-coded and do not follow any
            // parameter.
            RSIOBLevel = CreateConstantSeries(70.0);
            RSIOSLevel = CreateConstantSeries(30.0);
            RSIMidLevel = CreateConstantSeries(50.0);
        }

        protected override void OnCalculate(int index)
        {
            // Both averages must be written for this index before any cross test below reads them
            // at the same index.
            FastRsiMa[index] = All.Mov(index, RSIndex, fmaperiods, fmatype);

            SlowRsiMa[index] = All.Mov(index, RSIndex, smaperiods, smatype);

            // Any LEntryC value other than the two RSI options falls through to the fast/slow
            // cross. For example, RSIAboveSlowRSIMA selects Cross(RSIndex, SlowRsiMa). The exit
            // and short tests swap Cross's arguments to test the opposite direction.
            bool longEntry = (LEntryC == LongEntryConditionType.RSIAboveFastRSIMA ? All.Cross(RSIndex, FastRsiMa, index) : 
                LEntryC == LongEntryConditionType.RSIAboveSlowRSIMA ? All.Cross(RSIndex, SlowRsiMa, index) : 
                All.Cross(FastRsiMa, SlowRsiMa, index));

            // Same fall-through with the arguments reversed: the default FastRSIMABelowSlowRSIMA
            // ends up as Cross(SlowRsiMa, FastRsiMa).
            bool longExit = (LExitC == ShortEntryConditionType.RSIBelowFastRSIMA ?All.Cross(FastRsiMa, RSIndex, index) : 
                LExitC == ShortEntryConditionType.RSIBelowSlowRSIMA? All.Cross(SlowRsiMa, RSIndex, index) : 
                All.Cross(SlowRsiMa, FastRsiMa, index));

            bool shortEntry = (SEntryC == ShortEntryConditionType.RSIBelowFastRSIMA ? All.Cross(FastRsiMa, RSIndex, index) : 
                SEntryC == ShortEntryConditionType.RSIBelowSlowRSIMA ? All.Cross(SlowRsiMa, RSIndex, index) : 
                All.Cross(SlowRsiMa, FastRsiMa, index));

            // With the defaults, shortExit and longEntry are both Cross(FastRsiMa, SlowRsiMa), so
            // the bar that ends a short can also start a long.
            bool shortExit = (SExitC == LongEntryConditionType.RSIAboveFastRSIMA ? All.Cross(RSIndex, FastRsiMa, index) : 
                SExitC == LongEntryConditionType.RSIAboveSlowRSIMA ? All.Cross(RSIndex, SlowRsiMa, index) : 
                All.Cross(FastRsiMa, SlowRsiMa, index));

            // A long starts when neither trade is flagged, or when no long is flagged and a short
            // exit fires on this same bar. For example, if a short is flagged and longEntry is
            // true but shortExit is false, no long entry fires: the first clause needs both flags
            // clear and the second needs shortExit.
            LongEntrySignal[index] = ((!_longTradeAlert && !_shortTradeAlert && longEntry) || 
                ((!_longTradeAlert && shortExit) && longEntry));

            // An exit fires only while a long is flagged, so down-crosses with no long active
            // produce no exit signal.
            LongExitSignal[index] = ((_longTradeAlert && longExit));

            // Mirrors the long entry with the sides swapped: a short can start alongside a long
            // exit on the same bar.
            ShortEntrySignal[index] = ((!_shortTradeAlert && !_longTradeAlert && shortEntry) || 
                ((!_shortTradeAlert && longExit) && shortEntry));

            ShortExitSignal[index] = ((_shortTradeAlert && shortExit));

            // Updated only after all four signals are set, so this bar's signals used the previous
            // call's flags. Moving these lines above the signal lines would change every result.
            _longTradeAlert = All.SignalFlag(LongEntrySignal, LongExitSignal, index);

            _shortTradeAlert = All.SignalFlag(ShortEntrySignal, ShortExitSignal, index);

            // Copies the flags into output series so the active-trade state is shown bar by bar.
            LongTradeAlert[index] = _longTradeAlert;
            ShortTradeAlert[index] = _shortTradeAlert;

            // Supplemental up-crosses need SDS set to Yes. The middle term is false only when a
            // long entry and a short exit both fire on this bar, which is the only case that
            // suppresses them.
            RSIndex_FastRsiMa_UpCross[index] = ((SDS == YesNo.Yes) && (!LongEntrySignal[index] || !ShortExitSignal[index]) && All.Cross(RSIndex, FastRsiMa, index));
            RSIndex_SlowRsiMa_UpCross[index] = ((SDS == YesNo.Yes) && (!LongEntrySignal[index] || !ShortExitSignal[index]) && All.Cross(RSIndex, SlowRsiMa, index));
            FastRsiMa_SlowRsiMa_UpCross[index] = ((SDS == YesNo.Yes) && (!LongEntrySignal[index] || !ShortExitSignal[index]) && All.Cross(FastRsiMa, SlowRsiMa, index));

            // Down-cross counterparts, suppressed only when a short entry and a long exit fire
            // together on this bar.
            RSIndex_FastRsiMa_DownCross[index] = ((SDS == YesNo.Yes) && (!ShortEntrySignal[index] || !LongExitSignal[index]) && All.Cross(FastRsiMa, RSIndex, index));
            RSIndex_SlowRsiMa_DownCross[index] = ((SDS == YesNo.Yes) && (!ShortEntrySignal[index] || !LongExitSignal[index]) && All.Cross(SlowRsiMa, RSIndex, index));
            FastRsiMa_SlowRsiMa_DownCross[index] = ((SDS == YesNo.Yes) && (!ShortEntrySignal[index] || !LongExitSignal[index]) && All.Cross(SlowRsiMa, FastRsiMa, index));

            // Auto-Trading 

            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongEntrySignal[index];
            // Opening a buy needs no buy open and closing needs at least one, so an entry while a
            // buy is held, or an exit with none held, places no order.
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];

            // The sell side follows the same gating, driven by the short entry and exit signals
            // instead of a reversal.
            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortEntrySignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }
    }
}
