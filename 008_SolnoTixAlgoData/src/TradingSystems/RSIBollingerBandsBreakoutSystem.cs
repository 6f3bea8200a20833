/*
 * Raises long and short entry and exit signals from RSI breakouts through the RSI-based Bollinger
 * Bands and turns them into order flags. Each OnCalculate call first lets the base fill UB, MB and
 * LB. It then derives per-bar setups and gates them by the LongTradeAlert and ShortTradeAlert
 * fields. Next it updates those fields from the new signals, and finally it sets OpenBuy,
 * CloseBuy, OpenSell and CloseSell. Because the fields are read before they are reassigned, each
 * index sees the flag state left by the previous call, so results depend on the order in which
 * indices are calculated.
 */
using System;
using IxneDor.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.TradingSystems
{
#pragma warning disable 1591
    [TradingSystemAttribute("RSI Bollinger Bands Breakout System", "{1D716B8D-673B-477C-B513-6A727750511C}", Format = @"RSI Bollinger Bands Breakout System
Relative Strength Index (%rsipr%,%rsiper%) = %RSIndex%
UB / MB / LB (RSI,%tPr%,%ma%,%D%) = %UB% / %MB% / %LB%", IsOverlay = false, Description = @"
Overview

This trading system uses the Relative Strength Index (RSI) and Bollinger Bands based on the RSI to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = RSI crosses above the Upper Bollinger Band; an optional RSI confirmation setting is available - if used the RSI value of the bar immediately following the breakout bar must be greater than the RSI value of the breakout bar while remaining above the Upper Bollinger Band

Long Exit = RSI crosses below the Middle Bollinger Band

Short Entry = RSI crosses below the Lower Bollinger Band; an optional RSI confirmation setting is available - if used the RSI value of the bar immediately following the breakout bar must be less than the RSI value of the breakout bar while remaining below the Lower Bollinger Band

Short Exit = RSI crosses above the Middle Bollinger Band

Note: This trading system`s ""Provide Supplemental Entry Alert Signals?"" setting lets you choose to show/hide additional potential entry signals while a trade is already in progress. These supplemental entry signals generate alerts only; they are not considered for automated trading while the system is running in Auto-Trade Mode.

")]
    public class RSIBollingerBandsBreakoutSystem : RSIBollingerBandsBase, INotAlwaysInTheMarket
    {
        #region Parameters
        
        // Carried between OnCalculate calls and false at the start, so until a signal sets them an
        // entry signal equals its setup.
        bool LongTradeAlert;
        bool ShortTradeAlert;
        
        [Parameter("Require RSI Confirmation of Breakout?", ParameterType.Enumeration, DefaultValue = Enums.YesNo.Yes)]
        public Enums.YesNo RsiConfirmation { get; set; }
        
        [Parameter("Provide Supplemental Entry Alert Signals?", ParameterType.Enumeration, DefaultValue = Enums.YesNo.Yes)]
        public Enums.YesNo SDS { get; set; }

        #endregion

        #region Outputs

        [Trigger("Long Entry Signal")]
        [Alert("Long entry signal detected! RSI has broken out above its Upper Bollinger Band.", "others")]
        public ITriggerDataSeries LongEntrySignal { get; set; }

        [Trigger("Additional Long Entry Signals")]
        [Alert("Additional long entry signal detected! RSI has broken out above its Upper Bollinger Band again.", "others")]
        public ITriggerDataSeries AddLongEntrySignals { get; set; }

        [Trigger("Long Exit Signal")]
        [Alert("Long exit signal detected! RSI crossed below its Middle Bollinger Band.", "others")]
        public ITriggerDataSeries LongExitSignal { get; set; }

        [Trigger("Short Entry Signal")]
        [Alert("Short signal detected! RSI has broken out below its Lower Bollinger Band.", "others")]
        public ITriggerDataSeries ShortEntrySignal { get; set; }

        [Trigger("Additional Short Entry Signal")]
        [Alert("Additional short entry signal detected! RSI has broken out below its Lower Bollinger Band again.", "others")]
        public ITriggerDataSeries AddShortEntrySignals { get; set; }

        [Trigger("Short Exit Signal")]
        [Alert("Short exit signal detected! RSI has crossed above its Middle Bollinger Band.", "others")]
        public ITriggerDataSeries ShortExitSignal { get; set; }

        #endregion

        #region Work Data Series
        // The Cond1 series are stored per bar because All.BarsSince looks back through them.
        public ITriggerDataSeries LongEntryCond1 { get; set; }
        public ITriggerDataSeries ShortEntryCond1 { get; set; }
        public ITriggerDataSeries LongEntrySetup { get; set; }
        public ITriggerDataSeries ShortEntrySetup { get; set; }
        public ITriggerDataSeries LongExitSetup { get; set; }
        public ITriggerDataSeries ShortExitSetup { get; set; }

        #endregion

        #region On Calculate
        protected override void OnCalculate(int index)
        {
            base.OnCalculate(index);

            LongEntryCond1[index] = All.Cross(RSIndex, UB, index);
            // True only when the most recent breakout lies exactly one bar back, which makes the
            // current bar the confirmation bar.
            bool LongEntryCond1BarsSince = All.BarsSince(LongEntryCond1, index).Equals(1);
            // RSI must exceed its value at index + 1, the bar the attribute description calls the
            // breakout bar, and stay above UB. Example: breakout RSI 72, then RSI 75 with UB at 71
            // passes, while RSI 70 fails.
            bool LongEntryCond2 = LongEntryCond1BarsSince && RsiConfirmation == Enums.YesNo.Yes && RSIndex[index] > RSIndex[index + 1] && RSIndex[index] > UB[index];
            // With confirmation set to No, the breakout bar itself is the setup. With Yes, the
            // setup comes from the following-bar test in LongEntryCond2.
            LongEntrySetup[index] = If(RsiConfirmation == Enums.YesNo.No, LongEntryCond1[index], LongEntryCond1BarsSince && LongEntryCond2);
            // Argument order sets direction: Cross(RSIndex, UB) is RSI crossing above UB, so
            // Cross(MB, RSIndex) is RSI falling below the middle band, matching the alert texts.
            LongExitSetup[index] = All.Cross(MB, RSIndex, index);

            // Mirror of the long side: LB crossing over RSI means RSI falls below LB, and
            // confirmation needs a lower RSI that stays under LB.
            ShortEntryCond1[index] = All.Cross(LB, RSIndex, index);
            bool ShortEntryCond1BarsSince = All.BarsSince(ShortEntryCond1, index).Equals(1);
            bool ShortEntryCond2 = ShortEntryCond1BarsSince && RsiConfirmation == Enums.YesNo.Yes && RSIndex[index] < RSIndex[index + 1] && RSIndex[index] < LB[index];
            ShortEntrySetup[index] = If(RsiConfirmation == Enums.YesNo.No, ShortEntryCond1[index], ShortEntryCond1BarsSince && ShortEntryCond2);
            ShortExitSetup[index] = All.Cross(RSIndex, MB, index);

            // A long entry needs no long flag, and either no short flag or a short exit setup on
            // the same bar. An open short flag therefore blocks long entries unless RSI also
            // crosses above MB on that bar.
            LongEntrySignal[index] = (!LongTradeAlert && !ShortTradeAlert && LongEntrySetup[index]) || (!LongTradeAlert && ShortExitSetup[index] && LongEntrySetup[index]);
            // Exits fire only while the matching flag from the previous call is set, so a
            // middle-band cross with no flagged trade gives nothing.
            LongExitSignal[index] = LongTradeAlert && LongExitSetup[index];

            ShortEntrySignal[index] = (!ShortTradeAlert && !LongTradeAlert && ShortEntrySetup[index]) || (!ShortTradeAlert &&  LongExitSetup[index] && ShortEntrySetup[index]);
            ShortExitSignal[index] = ShortTradeAlert && ShortExitSetup[index];

            // Flags are refreshed only after all four signals are set, so they take effect from
            // the next index.
            LongTradeAlert = All.SignalFlag(LongEntrySignal, LongExitSignal, index);
            ShortTradeAlert = All.SignalFlag(ShortEntrySignal, ShortExitSignal, index);

            // Supplemental alerts use the flags just updated. A repeat setup while the long flag
            // stays set raises one, but the bar that set the flag is excluded by the
            // !LongEntrySignal test. No order flag reads these.
            AddLongEntrySignals[index] = SDS == Enums.YesNo.Yes && !LongEntrySignal[index] && LongTradeAlert && LongEntrySetup[index];
            AddShortEntrySignals[index] = SDS == Enums.YesNo.Yes && !ShortEntrySignal[index] && ShortTradeAlert && ShortEntrySetup[index];

            // Order flags ignore the alert flags and check live position counts, so a buy opens
            // only with no buy position and closes only when one exists.
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongEntrySignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];
            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortEntrySignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }
        #endregion
    }
#pragma warning restore 1591
}
