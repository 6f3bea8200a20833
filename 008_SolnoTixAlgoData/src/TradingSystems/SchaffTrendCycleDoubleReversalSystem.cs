/*
 * Adds a faster Schaff line and turns crosses between it, the main Schaff line and the two level
 * series into long and short setups. For each bar, OnCalculate smooths the indicator's St series
 * into STCycleFast and evaluates both setups. It passes them through, or filters them by SDS, into
 * LongSignal and ShortSignal. It then records which line leads and hands off to
 * SetBuySellTriggers. Initialization is inherited unchanged from the base class.
 */
using System;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.TradingSystems
{
        #region Class SchaffTrendCycleDoubleReversalSystem
        [TradingSystem("Schaff Trend Cycle Double Reversal System", "{EA0ADA58-5B23-4ED8-9881-C2B5E65651EF}", Format = systemFormat, IsOverlay = false, Description = systemDescription)]
    public class SchaffTrendCycleDoubleReversalSystem : SchaffTrendCycleBase
    {
        #region Constants
        private const string systemFormat = @"Schaff Trend Cycle Double Reversal System
Schaff TC (%price%,%Sh%,%Lg%,%Cycle%) = %STCycle%
Fast Schaff TC (%price%,%Sh%,%Lg%,%Cycle%) = %STCycleFast%
Schaff TC OB/OS Levels = %STCOBL% / %STCOSL%";
        #endregion

        #region Parameters
        /// <summary>
        /// AlertForAll publishes every setup; any other value routes both setups through
        /// All.SignalRemove against each other.
        /// </summary>
        [Parameter("Method for Generating Signals", ParameterType.Enumeration, 10, DefaultValue = SignalMethod.AlertForAll)]
        [SystemProperty("Whether this system should generate additional/potential signals on entries and exits or only generate signals like an always-in-the-market system.")]
        public SignalMethod SDS { get; set; }

        #endregion

        #region Output
        [Output("Fast Schaff TC", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkRed)]
        [SystemDataSeries("Displays the Fast Schaff Trend Cycle indicator as part of this trading system.")]
        public IIndicatorDataSeries STCycleFast { get; set; }

        //Triggers

        [Trigger("Schaff TC Long Trend")]
        [SystemDataSeries("Indicates the current system Schaff Trend Cycle Long Trend.")]
        public ITriggerDataSeries StcLongTrend { get; set; }

        [Trigger("Schaff TC Short Trend")]
        [SystemDataSeries("Indicates the current system Schaff Trend Cycle Short Trend.")]
        public ITriggerDataSeries StcShortTrend { get; set; }

        /// <summary>
        /// Intermediate setup series without Trigger attributes; they only feed LongSignal and
        /// ShortSignal.
        /// </summary>
        public ITriggerDataSeries LongSetup { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }

        #endregion

        #region Methods
        protected override void OnCalculate(int index)
        {
            // Integer division: Cycle 10 gives a smoothing length of 2, and Cycle values 1 to 3
            // give 0.
            STCycleFast[index] = All.Wilders(index, Indicator.St, Cycle / 4);

            // Long setup: the fast line crosses the main line while it is between the levels.
            // Alternatively, it crosses up through the oversold level while above the main line
            // and below overbought.
            LongSetup[index] = (((STCycleFast[index] > STCOSLevel[index] && STCycleFast[index] < STCOBLevel[index] && (All.Cross(STCycleFast, STCycle, index))) || (All.Cross(STCycleFast, STCOSLevel, index) && STCycleFast[index] > STCycle[index] && STCycleFast[index] < STCOBLevel[index])));

            // Short setup mirrors the long one, with the main line or the overbought level passed
            // first to All.Cross.
            ShortSetup[index] = (((All.Cross(STCycle, STCycleFast, index) && STCycleFast[index] < STCOBLevel[index] && STCycleFast[index] > STCOSLevel[index]) || (All.Cross(STCOBLevel, STCycleFast, index) && STCycleFast[index] < STCycle[index] && STCycleFast[index] > STCOSLevel[index])));

            // Both arguments to If are evaluated before the choice is made, so All.SignalRemove
            // runs on every bar whatever SDS holds.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));
            // When the two lines are equal, neither trend is set.
            StcLongTrend[index] = STCycleFast[index] > STCycle[index];
            StcShortTrend[index] = STCycleFast[index] < STCycle[index];
            // Called last, after both signals for this index are stored.
            SetBuySellTriggers(index);
        }
        #endregion
    }
    #endregion
}
