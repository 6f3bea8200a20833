/*
 * Produces entry and exit signals from the inherited STCycle crossing its oversold and overbought
 * level series, and tracks whether a long or short alert is open. On each OnCalculate call the
 * crosses are computed first. The four signal series are then set using the alert flags from the
 * previous call, and only afterwards are the flags refreshed with All.SignalFlag. Last, the open
 * and close triggers are gated on Trading's current position counts.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Schaff Trend Cycle Reversal System", "{D066F473-C7E4-4AAE-8D87-009479779D89}",
        Description =
            @"
Overview

This trading system uses the Schaff Trend Cycle indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Schaff TC crosses above its OverSold Level

Long Exit = Schaff TC crosses below its OverBought Level OR Schaff TC crosses below its OverSold Level

Short Entry = Schaff TC crosses below its OverBought Level

Short Exit = Schaff TC crosses above its OverSold Level OR Schaff TC crosses above its OverBought Level

",
        Format =
            "Schaff Trend Cycle Reversal System" + "\r\n" +
            "Schaff TC (%price%,%Sh%,%Lg%,%Cycle%) = %STCycle%" + "\r\n" +
            "Schaff TC OB/OS Levels = %STCOBL% / %STCOSL%", IsOverlay = false)]
    public class SchaffTrendCycleReversalSystem : SchaffTrendCycleBase, INotAlwaysInTheMarket
    {
        /// <summary>
        /// These flags carry over between calls: the signal lines read them before they are
        /// updated, so each bar sees the state left by the previous one.
        /// </summary>
        bool LongTradeAlert;
        bool ShortTradeAlert;

        /// <summary>
        /// Overridden with its own range of 50 to 100 (default 80); the oversold level below is
        /// limited to 0 to 50 (default 20).
        /// </summary>
        [Parameter("Schaff TC OverBought Level", ParameterType.Integer, 10, DefaultValue = 80, MinValue = 50, MaxValue = 100)]
        public override int STCOBL { get; set; }

        [Parameter("Schaff TC OverSold Level", ParameterType.Integer, 11, DefaultValue = 20, MinValue = 0, MaxValue = 50)]
        public override int STCOSL { get; set; }

        [Alert("Long exit signal detected! The Schaff TC crossed below its OverBought Level or OverSold Level.", "others"), Graphics(Symbol.Exit, OutputColor.Blue, (SymbolLocation.Above)), Trigger("Long Exit Signal")]
        public ITriggerDataSeries LongExitSignal { get; set; }

        [Alert("Short exit signal detected! The Schaff TC crossed above its OverSold Level or OverBought Level.", "others"), Graphics(Symbol.Exit, OutputColor.Red, (SymbolLocation.Below)), Trigger("Short Exit Signal")]
        public ITriggerDataSeries ShortExitSignal { get; set; }

        protected override void OnCalculate(int index)
        {
            // longEntry is the same cross as crossAboveOSL, and shortEntry is the same as
            // crossBelowOBL; operand order sets the direction.
            bool longEntry = All.Cross(STCycle, STCOSLevel, index);
            bool crossBelowOSL = All.Cross(STCOSLevel, STCycle, index);
            bool crossBelowOBL = All.Cross(STCOBLevel, STCycle, index);
            bool longExit = crossBelowOSL || crossBelowOBL;
            bool shortEntry = All.Cross(STCOBLevel, STCycle, index);
            bool crossAboveOBL = All.Cross(STCycle, STCOBLevel, index);
            bool crossAboveOSL = All.Cross(STCycle, STCOSLevel, index);
            bool shortExit = crossAboveOBL || crossAboveOSL;

            // && binds tighter than ||. Because longEntry is also part of shortExit, the second
            // term reduces to no long alert plus longEntry, so a long signal can fire while a
            // short alert is still open.
            LongSignal[index] = !LongTradeAlert && !ShortTradeAlert && longEntry || (!LongTradeAlert && shortExit && longEntry);
            // An exit is only reported while a long alert from an earlier bar is open.
            LongExitSignal[index] = LongTradeAlert && longExit;
            ShortSignal[index] = !ShortTradeAlert && !LongTradeAlert && shortEntry || (!ShortTradeAlert && longExit && shortEntry);
            ShortExitSignal[index] = ShortTradeAlert && shortExit;
            LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index); // flag for exclusive signals
            ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index); // flag for exclusive signals

            // A long signal sets OpenBuy only when no buy position is held, and a long exit sets
            // CloseBuy only when at least one is held; the sell side follows the same rule.
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];

            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }
    }
}
