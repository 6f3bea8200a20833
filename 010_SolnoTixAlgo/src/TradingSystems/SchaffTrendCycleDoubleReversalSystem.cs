/*
 * Adds a faster line to the inherited Schaff Trend Cycle: it Wilders-smooths the base indicator's
 * St series over a quarter of Cycle. That line is compared with STCycle and the
 * overbought/oversold level series on each bar. Each OnCalculate call fills the fast line, then
 * the long and short setup series, turns them into LongSignal and ShortSignal according to SDS,
 * sets two trend flags, and finally calls SetBuySellTriggers.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Schaff Trend Cycle Double Reversal System", "{EA0ADA58-5B23-4ED8-9881-C2B5E65651EF}",
        Description =
            @"
Overview

This trading system uses the Schaff Trend Cycle indicator and a Fast Schaff Trend Cycle indicator to generate signals for potential trading opportunities. The Schaff Trend Cycle sets its cycle length to 1/2 the Cycle Periods. The Fast Schaff Trend Cycle indicator sets its cycle length to 1/4 the Cycle Periods.

The signals are generated using the following logic:

Long Signal = (Fast Schaff TC is greater than its OverSold Level AND Fast Schaff TC is less than its OverBought Level AND Fast Schaff TC crosses above the Schaff TC) OR (Fast Schaff TC crosses above its OverSold Level AND Fast Schaff TC is greater than Schaff TC AND Fast Schaff TC is less than its OverBought Level)

Short Signal = (Fast Schaff TC crosses below Schaff TC AND Fast Schaff TC is less than its OverBought Level AND Fast Schaff TC is greater than its OverSold Level) OR (Fast Schaff TC crosses below its OverBought Level AND Fast Schaff TC is less than Shaff TC AND Fast Schaff TC is greater than its OverSold Level)

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

",
        Format =
            "Schaff Trend Cycle Double Reversal System" + "\r\n" +
            "Schaff TC (%price%,%Sh%,%Lg%,%Cycle%) = %STCycle%" + "\r\n" +
            "Fast Schaff TC (%price%,%Sh%,%Lg%,%Cycle%) = %STCycleFast%" + "\r\n" +
            "Schaff TC OB/OS Levels = %STCOBL% / %STCOSL%", IsOverlay = false)]
    public class SchaffTrendCycleDoubleReversalSystem : SchaffTrendCycleBase
    {
        // Decides how setups become signals: AlertForAll passes every setup through unchanged, and
        // any other value routes it through All.SignalRemove.
        [Parameter("Method for Generating Signals", ParameterType.Enumeration, 10, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }

        [Output("Fast Schaff TC", Color = OutputColor.DarkRed, Style = LineStyle.Dash, Thickness = 1)]
        public IIndicatorDataSeries STCycleFast { get; set; }

        [Trigger("Schaff TC Long Trend"), Trend(Symbol.ArrowUp, OutputColor.Blue, ShowVerticalLines = true)]
        public ITriggerDataSeries StcLongTrend { get; set; }

        [Trigger("Schaff TC Short Trend"), Trend(Symbol.ArrowDown, OutputColor.Red, ShowVerticalLines = true)]
        public ITriggerDataSeries StcShortTrend { get; set; }

        public ITriggerDataSeries LongSetup { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }

        protected override void OnCalculate(int index)
        {
            // Cycle / 4 is integer division, so the remainder is dropped: Cycle 10 gives 2
            // periods, Cycle 14 gives 3, and any Cycle below 4 gives 0.
            STCycleFast[index] = All.Wilders(index, Indicator.St, (Cycle / 4));

            // A long setup is either branch. In the first, the fast line crosses STCycle while
            // strictly between the oversold and overbought levels. In the second, it crosses the
            // oversold level while strictly above STCycle and below overbought. A value sitting
            // exactly on a level fails these strict comparisons.
            LongSetup[index] =
                All.Cross(STCycleFast, STCycle, index)
                    .AND(STCycleFast[index].Greater(STCOSLevel[index]))
                    .AND(STCycleFast[index].Less(STCOBLevel[index]))
                .OR(All.Cross(STCycleFast, STCOSLevel, index)
                    .AND(STCycleFast[index].Greater(STCycle[index]))
                    .AND(STCycleFast[index].Less(STCOBLevel[index]))).ToBool();
            // Mirrors the long setup with each Cross call's operands swapped, which reverses the
            // direction of every cross while the band checks stay the same.
            ShortSetup[index] =
                All.Cross(STCycle, STCycleFast, index)
                    .AND(STCycleFast[index].Less(STCOBLevel[index]))
                    .AND(STCycleFast[index].Greater(STCOSLevel[index]))
                .OR(All.Cross(STCOBLevel, STCycleFast, index)
                    .AND(STCycleFast[index].Less(STCycle[index]))
                    .AND(STCycleFast[index].Greater(STCOSLevel[index]))).ToBool();

            // In any mode other than AlertForAll, each setup is filtered against the opposite
            // setup; the short line passes the two series in the reverse order.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index],
                            All.SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index],
                            All.SignalRemove(ShortSetup, LongSetup, index));

            // Both comparisons are strict, so when the lines are equal neither trend trigger is
            // set, and the two can never be true together.
            StcLongTrend[index] = STCycleFast[index] > STCycle[index];
            StcShortTrend[index] = STCycleFast[index] < STCycle[index];

            // Runs last, after LongSignal and ShortSignal for this index have been written.
            SetBuySellTriggers(index);
        }
    }
}
