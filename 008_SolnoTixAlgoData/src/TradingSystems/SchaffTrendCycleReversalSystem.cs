/*
 * Generates Schaff Trend Cycle entries and exits from crossings of the cycle through its
 * overbought and oversold level series. Two flags remember whether a long or short signal is still
 * open. Each OnCalculate call reads those flags as left by the previous call, gates the entry and
 * exit signals with them, and then refreshes the flags through All.SignalFlag. Results therefore
 * depend on the order of calls. The last step turns the signals into open and close triggers,
 * checked against the live buy and sell position counts.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Schaff Trend Cycle Reversal System",
                   "{D066F473-C7E4-4AAE-8D87-009479779D89}",
                   IsOverlay = false,
                   Format = "Schaff Trend Cycle Reversal System\nSchaff TC (%price%,%Sh%,%Lg%,%Cycle%) = %STCycle%\nSchaff TC OB/OS Levels = %STCOBL% / %STCOSL%",
                   Description = @"
Overview

This trading system uses the Schaff Trend Cycle indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Schaff TC crosses above its OverSold Level

Long Exit = Schaff TC crosses below its OverBought Level OR Schaff TC crosses below its OverSold Level

Short Entry = Schaff TC crosses below its OverBought Level

Short Exit = Schaff TC crosses above its OverSold Level OR Schaff TC crosses above its OverBought Level

")]
    public class SchaffTrendCycleReversalSystem : SchaffTrendCycleBase, INotAlwaysInTheMarket
    {
        /// <summary>
        /// True from a long signal until its matching exit, as set by SignalFlag at the end of the
        /// previous OnCalculate call.
        /// </summary>
        private bool LongTradeAlert;
        private bool ShortTradeAlert;

        /// <summary>
        /// Limited to 50–100 so the overbought level never falls below the 0–50 oversold range.
        /// </summary>
        [Parameter("Schaff TC OverBought Level",
                   ParameterType.Integer,
                   10,
                   MinValue = 50,
                   MaxValue = 100,
                   DefaultValue = 80)]
        public override int STCOBL { get; set; }

        [Parameter("Schaff TC OverSold Level",
                   ParameterType.Integer,
                   11,
                   MinValue = 0,
                   MaxValue = 50,
                   DefaultValue = 20)]
        public override int STCOSL { get; set; }

        [Trigger("Long Exit Signal")]
        [Alert("Long exit signal detected! The Schaff TC crossed below its OverBought Level or OverSold Level.", "others")]
        public ITriggerDataSeries LongExitSignal { get; set; }

        [Trigger("Short Exit Signal")]
        [Alert("Short exit signal detected! The Schaff TC crossed above its OverSold Level or OverBought Level.", "others")]
        public ITriggerDataSeries ShortExitSignal { get; set; }

        protected override void OnCalculate(int index)
        {
            // Cross(a, b) is read as a crossing above b, matching the description. Swapping the
            // arguments gives the downward cross.
            bool longEntry0 = All.Cross(STCycle, STCOSLevel, index);
            bool shortExit0 = All.Cross(STCOSLevel, STCycle, index);
            bool longExit0 = All.Cross(STCOBLevel, STCycle, index);
            bool longExit00 = shortExit0 | longExit0;
            // Same crossing as longExit0, so one downward pass through the overbought level can
            // close a long and open a short on the same bar.
            bool shortEntry0 = All.Cross(STCOBLevel, STCycle, index);
            bool longExit1 = All.Cross(STCycle, STCOBLevel, index);
            bool shortExit1 = All.Cross(STCycle, STCOSLevel, index);
            bool shortExit10 = longExit1 | shortExit1;

            // Since shortExit1 is the same crossing as longEntry0, the second clause holds
            // whenever the entry cross occurs with no long flagged. A flagged short therefore does
            // not block a long entry.
            LongSignal[index] = ((!LongTradeAlert && !ShortTradeAlert) && longEntry0) || ((!LongTradeAlert && shortExit10) && longEntry0);
            // An exit fires only while a long is flagged, on a downward cross of either level.
            LongExitSignal[index] = LongTradeAlert && longExit00;

            // Mirrors the long rule. longExit00 contains the shortEntry0 crossing, so only a
            // flagged short blocks a short entry.
            ShortSignal[index] = ((!ShortTradeAlert && !LongTradeAlert) && shortEntry0) || ((!ShortTradeAlert && longExit00) && shortEntry0);
            ShortExitSignal[index] = ShortTradeAlert && shortExit10;

            // Flags are refreshed after the signals so the next bar sees this bar's outcome.
            LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
            ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);

            // Opens only when no buy position is held and closes only when one is, so repeated
            // signals do not stack orders.
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];

            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }
    }
}
