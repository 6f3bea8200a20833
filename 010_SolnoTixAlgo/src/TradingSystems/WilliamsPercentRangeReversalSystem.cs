/*
 * Runs a Williams %R trading system. It wraps a WilliamsPercentRangeIndicator, draws fixed
 * overbought, mid and oversold levels, and on each bar turns crossings of %R with those levels
 * into entry and exit signals. Two boolean fields carry the long and short state from one
 * OnCalculate call to the next, so each bar's signals depend on the bar processed before it.
 * Finally, signals become open and close orders only when the current buy or sell position count
 * allows.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Williams Percent Range (%R) Reversal System", "{B5A8B13F-A5D9-4246-9A74-D85B09480EEC}",
    Format = @"Williams Percent Range (R) Reversal System
R (%Period%) = %R%, R OB/OS Levels = %ROBL% / %ROSL%",
    IsOverlay = false,
    Description = @"
Overview

This trading system uses the Williams Percent Range (%R) indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = %R crosses above its OverSold Level

Long Exit = %R crosses below its OverBought Level, its Mid Level, or its OverSold Level

Short Entry = %R crosses below its OverBought Level

Short Exit = %R crosses above its OverSold Level, its Mid Level, or its OverBought Level

")]
    public class WilliamsPercentRangeReversalSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
    {
        [Parameter("Williams %R Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1)]
        public int Period { get; set; }

        /// <summary>
        /// Within the declared limits, the overbought level never falls below the fixed mid level
        /// of -50 and the oversold level never rises above it.
        /// </summary>
        [Parameter("Williams %R OverBought Level", ParameterType.Integer, DefaultValue = -20, MinValue = -50, MaxValue = 0)]
        public int ROBL { get; set; }

        [Parameter("Williams %R OverSold Level", ParameterType.Integer, DefaultValue = -80, MinValue = -100, MaxValue = -50)]
        public int ROSL { get; set; }

        [Output("Williams %R", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries R { get { return _indicator.R; } }

        [Output("Williams %R OB Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries ROBLevel { get; private set; }

        [Output("Williams %R Mid Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Grey)]
        public IDataSeries RMidLevel { get; private set; }

        [Output("Williams %R OS Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries ROSLevel { get; private set; }

        [Trigger("Williams %R OB Zone")]
        [Trend(Symbol.None, OutputColor.Red)]
        public ITriggerDataSeries ROBZone { get; set; }

        [Trigger("Williams %R OS Zone")]
        [Trend(Symbol.None, OutputColor.Blue)]
        public ITriggerDataSeries ROSZone { get; set; }

        [Trigger("Long Exit Signal")]
        [Graphics(Symbol.Exit, OutputColor.Blue, SymbolLocation.Above)]
        [Alert("Long exit signal detected!", "others")]
        public ITriggerDataSeries LongExitSignal { get; set; }

        [Trigger("Short exit Signal")]
        [Graphics(Symbol.Exit, OutputColor.Red, SymbolLocation.Below)]
        [Alert("Short exit signal detected!", "others")]
        public ITriggerDataSeries ShortExitSignal { get; set; }

        private WilliamsPercentRangeIndicator _indicator;
        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Period is copied into the indicator's Periods when it is created.
            _indicator = this.CreateIndicator<WilliamsPercentRangeIndicator>(x => { x.Periods = Period; });
            ROBLevel = CreateConstantSeries(ROBL);
            ROSLevel = CreateConstantSeries(ROSL);
            RMidLevel = CreateConstantSeries(-50);
        }

        /// <summary>
        /// Both flags start false, so the first entry needs only its crossing. They are reassigned
        /// from the signal series at the end of each OnCalculate.
        /// </summary>
        private bool LongTradeAlert;
        private bool ShortTradeAlert;

        protected override void OnCalculate(int index)
        {
            // Both comparisons are inclusive: with the default level -20, an R of exactly -20 is
            // in the overbought zone.
            ROBZone[index] = R[index] >= ROBLevel[index];
            ROSZone[index] = R[index] <= ROSLevel[index];

            #region Generate Signals

            var l1 = All.Cross(R, ROSLevel, index);
            var l2 = All.Cross(ROSLevel, R, index);
            var l3 = All.Cross(ROBLevel, R, index);
            // l1 and s3 are the same call, as are l3 and s1, so the crossing that enters one side
            // is always also an exit for the other.
            var longExit = l2 || l3 || All.Cross(RMidLevel, R, index);

            var s1 = All.Cross(ROBLevel, R, index);
            var s2 = All.Cross(R, ROBLevel, index);
            var s3 = All.Cross(R, ROSLevel, index);
            var s4 = All.Cross(R, RMidLevel, index);
            var shortExit = s2 || s3 || s4;



            // Because && binds tighter than ||, this reads as (no long, no short, and l1) or (no
            // long, shortExit, and l1). Since shortExit is true whenever l1 is, a flagged short
            // does not block the entry: the same bar sets both ShortExitSignal and LongSignal.
            LongSignal[index] = !LongTradeAlert && !ShortTradeAlert && l1 || (!LongTradeAlert && shortExit && l1);
            LongExitSignal[index] = LongTradeAlert && longExit;
            // Mirrors the long rule: longExit is true whenever s1 is, so a flagged long is exited
            // and a short entered on the same bar.
            ShortSignal[index] = !ShortTradeAlert && !LongTradeAlert && s1 || (!ShortTradeAlert && longExit && s1);
            ShortExitSignal[index] = ShortTradeAlert && shortExit;

            //These guys keep track of where we are so that we don't get signals at inappropriate times
            LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
            // Assigned only after all four signals at index are written, so the next call sees
            // this bar's entries and exits.
            ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);

            //These openbuy/sell statements tie the system to the backtesting engine
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            // Signals are still raised while a position exists, but an order opens only when no
            // position on that side is open and closes only when at least one is.
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];
            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];

            #endregion

        }
    }
}
