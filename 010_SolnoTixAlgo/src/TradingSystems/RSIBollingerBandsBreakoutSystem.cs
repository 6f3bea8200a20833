/*
 * Turns the RSI bands from the base class into long and short entry and exit signals, and then
 * into buy and sell order triggers. On each OnCalculate call the bands are filled first and cross
 * setups are derived, optionally confirmed one bar later. Those setups are gated by the
 * LongTradeAlert and ShortTradeAlert flags, the flags are updated, and then supplemental alerts
 * and position-count checks are set. The two flags are fields that carry over between calls, so
 * the signals written at one index depend on the calls made before it.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("RSI Bollinger Bands Breakout System", "{1D716B8D-673B-477C-B513-6A727750511C}",
        Format = "RSI Bollinger Bands Breakout System\r\nRelative Strength Index (%rsipr%,%rsiper%) = %RSIndex%\r\nUB / MB / LB (RSI,%tPr%,%ma%,%D%) = %UB% / %MB% / %LB%",
        IsOverlay = false,
        Description = "\r\nOverview\r\n\r\nThis trading system uses the Relative Strength Index (RSI) and Bollinger Bands based on the RSI to generate signals for potential trading opportunities.\r\n\r\nThe signals are generated using the following logic:\r\n\r\nLong Entry = RSI crosses above the Upper Bollinger Band; an optional RSI confirmation setting is available - if used the RSI value of the bar immediately following the breakout bar must be greater than the RSI value of the breakout bar while remaining above the Upper Bollinger Band\r\n\r\nLong Exit = RSI crosses below the Middle Bollinger Band\r\n\r\nShort Entry = RSI crosses below the Lower Bollinger Band; an optional RSI confirmation setting is available - if used the RSI value of the bar immediately following the breakout bar must be less than the RSI value of the breakout bar while remaining below the Lower Bollinger Band\r\n\r\nShort Exit = RSI crosses above the Middle Bollinger Band\r\n\r\nNote: This trading system`s \"Provide Supplemental Entry Alert Signals?\" setting lets you choose to show/hide additional potential entry signals while a trade is already in progress. These supplemental entry signals generate alerts only; they are not considered for automated trading while the system is running in Auto-Trade Mode.\r\n\r\n")]
    public class RSIBollingerBandsBreakoutSystem : RSIBollingerBandsBase, INotAlwaysInTheMarket
    {
        #region INPUT PARAMETERS

        [Parameter("Require RSI Confirmation of Breakout?", ParameterType.Enumeration, DefaultValue = YesNo.No)]
        public YesNo RsiConfirmation { get; set; }

        [Parameter("Provide Supplemental Entry Alert Signals?", ParameterType.Enumeration, DefaultValue = YesNo.No)]
        public YesNo SDS { get; set; }

        #endregion

        #region SIGNALS

        [Alert("Long entry signal detected! RSI has broken out above its Upper Bollinger Band.", "others")]
        [Graphics(Symbol.ArrowUp, OutputColor.DarkGreen, SymbolLocation.Below)]
        [Trigger("Long Entry Signal")]
        public ITriggerDataSeries LongEntrySignal { get; set; }

        [Alert("Additional long entry signal detected! RSI has broken out above its Upper Bollinger Band again.", "others")]
        [Graphics(Symbol.ArrowUp, OutputColor.DarkGreen, SymbolLocation.Below, SymbolSize = SymbolSize.Small)]
        [Trigger("Additional Long Entry Signals")]
        public ITriggerDataSeries AddLongEntrySignals { get; set; }

        [Alert("Long exit signal detected! RSI crossed below its Middle Bollinger Band.", "others")]
        [Graphics(Symbol.Exit, OutputColor.DarkGreen, SymbolLocation.Above)]
        [Trigger("Long Exit Signal")]
        public ITriggerDataSeries LongExitSignal { get; set; }

        [Graphics(Symbol.ArrowDown, OutputColor.DarkPink, SymbolLocation.Above)]
        [Alert("Short signal detected! RSI has broken out below its Lower Bollinger Band.", "others")]
        [Trigger("Short Entry Signal")]
        public ITriggerDataSeries ShortEntrySignal { get; set; }

        [Alert("Additional short entry signal detected! RSI has broken out below its Lower Bollinger Band again.", "others")]
        [Graphics(Symbol.ArrowDown, OutputColor.DarkPink, SymbolLocation.Above, SymbolSize = SymbolSize.Small)]
        [Trigger("Additional Short Entry Signal")]
        public ITriggerDataSeries AddShortEntrySignals { get; set; }

        [Alert("Short exit signal detected! RSI has crossed above its Middle Bollinger Band.", "others")]
        [Graphics(Symbol.Exit, OutputColor.DarkPink, SymbolLocation.Below)]
        [Trigger("Short Exit Signal")]
        public ITriggerDataSeries ShortExitSignal { get; set; }

        #endregion	

        // These hold the raw cross results per index, so that BarsSince can look back to the last
        // breakout; the Setup series hold the resulting entry and exit conditions.
        public ITriggerDataSeries LongEntryCond1 { get; set; }

        public ITriggerDataSeries ShortEntryCond1 { get; set; }

        public ITriggerDataSeries LongEntrySetup { get; set; }

        public ITriggerDataSeries ShortEntrySetup { get; set; }

        public ITriggerDataSeries LongExitSetup { get; set; }

        public ITriggerDataSeries ShortExitSetup { get; set; }

        // Set only by SignalFlag after the current index's signal series are written, so the entry
        // and exit tests on a bar see the value left by the previous call.
        private bool LongTradeAlert = false;

        private bool ShortTradeAlert = false;

        protected override void OnCalculate(int index)
        {
            // Must run first, because the cross tests below read MB, UB and LB at this index.
            base.OnCalculate(index);

            // Argument order gives the direction: RSI against UB here, and LB against RSI on the
            // short side, matching the alert texts for an upward and a downward breakout.
            LongEntryCond1[index] = All.Cross(RSIndex, UB, index);
            // cond1 holds when BarsSince reports exactly one bar since the last long cross. cond2
            // also needs confirmation switched on, RSI at index above RSI at index + 1, and RSI
            // still above UB.
            var cond1 = ((IAnalysisToolsUtility)All).BarsSince(LongEntryCond1, index).Equals(1);
            var cond2 = cond1 && (int)RsiConfirmation == (int)YesNo.Yes && (RSIndex[index] > RSIndex[index + 1]) && RSIndex[index] > UB[index];
            // With confirmation off, the setup is the cross on this bar. With it on, the cross bar
            // gives nothing and only the following bar can set the setup: for example, RSI 72 on
            // the cross bar, then 75 with UB at 70, qualifies, while 71 does not.
            LongEntrySetup[index] = If(RsiConfirmation == YesNo.No, LongEntryCond1[index], cond1 ? cond2 : false);

            LongExitSetup[index] = All.Cross(MB, RSIndex, index);

            ShortEntryCond1[index] = All.Cross(LB, RSIndex, index);
            var cond11 = ((IAnalysisToolsUtility)All).BarsSince(ShortEntryCond1, index).Equals(1);
            var cond12 = cond11 && (int)RsiConfirmation == (int)YesNo.Yes && (RSIndex[index] < RSIndex[index + 1]) && RSIndex[index] < LB[index];
            ShortEntrySetup[index] = If(RsiConfirmation == YesNo.No, ShortEntryCond1[index], cond11 ? cond12 : false);

            ShortExitSetup[index] = All.Cross(RSIndex, MB, index);
 
            // A long entry needs no long flag set, plus either no short flag or a short exit on
            // this same bar, so a switch from short to long can happen within one bar.
            LongEntrySignal[index] = ((!LongTradeAlert && !ShortTradeAlert && LongEntrySetup[index]) || (!LongTradeAlert && ShortExitSetup[index] && LongEntrySetup[index]));
            // An exit is signalled only while the long flag from earlier calls is set, so entry
            // and exit cannot both fire on one bar.
            LongExitSignal[index] = (LongTradeAlert && LongExitSetup[index]);

            ShortEntrySignal[index] = ((!ShortTradeAlert && !LongTradeAlert && ShortEntrySetup[index]) || (!ShortTradeAlert && LongExitSetup[index] && ShortEntrySetup[index]));
            ShortExitSignal[index] = (ShortTradeAlert && ShortExitSetup[index]);

            // The flags are rebuilt from the series just written, so the supplemental checks below
            // already see this bar's state.
            LongTradeAlert = ((IAnalysisToolsUtility)All).SignalFlag(LongEntrySignal, LongExitSignal, index);
            ShortTradeAlert = ((IAnalysisToolsUtility)All).SignalFlag(ShortEntrySignal, ShortExitSignal, index);

            // A supplemental alert needs SDS set to Yes, a setup on this bar and the updated flag
            // set. The !LongEntrySignal test means a bar with a primary long entry cannot also
            // give an additional one.
            AddLongEntrySignals[index] = ((int)SDS == (int)YesNo.Yes && !LongEntrySignal[index] && LongTradeAlert && LongEntrySetup[index]);
            AddShortEntrySignals[index] = ((int)SDS == (int)YesNo.Yes && !ShortEntrySignal[index] && ShortTradeAlert && ShortEntrySetup[index]);

            // Orders use the live position count, not the flags, so an entry signal while a buy is
            // held sets no OpenBuy, and an exit with no buy held sets no CloseBuy.
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongEntrySignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];

            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortEntrySignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }
    }
}
