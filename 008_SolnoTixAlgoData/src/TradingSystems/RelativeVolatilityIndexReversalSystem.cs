/*
 * Trades the Relative Volatility Index against configurable overbought and oversold lines and a
 * fixed mid line at 50. OnInitialize creates the RVI indicator from pr, stdevper and tpr and
 * builds constant series from RVIOBL, RVIOSL and 50. OnCalculate marks the zone triggers and
 * computes crosses of RVI through the three lines. It then gates entries and exits by the
 * LongTradeAlert and ShortTradeAlert fields, refreshes those fields, and sets order flags from
 * live position counts. It derives directly from TradableTradingSystem and keeps its own
 * indicator.
 */
using System;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.TradingSystems
{
#pragma warning disable 1591
    [TradingSystemAttribute("Relative Volatility Index (RVI) Reversal System", "{76DAE22E-9035-44C7-940A-B7F235E08BEE}", IsOverlay = false, Format = @"Relative Volatility Index (RVI) Reversal System
RVI (%pr%,%stdevper%,%tpr%) = %RVIndex%, RVI OB/OS Levels = %RVIOBL% / %RVIOSL%", Description = @"Overview

This trading system uses the Relative Volatility Index (RVI) indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = RVI crosses above its OverSold Level

Long Exit = RVI crosses below its OverBought Level, its Mid Level, or its OverSold Level

Short Entry = RVI crosses below its OverBought Level

Short Exit = RVI crosses above its OverSold Level, its Mid Level, or its OverBought Level		
")]
    public class RelativeVolatilityIndexReversalSystem : TradableTradingSystem, INotAlwaysInTheMarket
    {
        #region Parameters

        [Parameter("RVI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice)]
        public DataSeriesType pr { get; set; }

        [Parameter("RVI Std. Deviation Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        public int stdevper { get; set; }

        [Parameter("RVI Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int tpr { get; set; }

        /// <summary>
        /// Within the declared ranges the OverSold line (0 to 40) always sits below the mid line at
        /// 50, and the OverBought line (50 to 100) never below it.
        /// </summary>
        [Parameter("RVI OverBought Level", ParameterType.Integer, DefaultValue = 60, MinValue = 50, MaxValue = 100)]
        public int RVIOBL { get; set; }

        [Parameter("RVI OverSold Level", ParameterType.Integer, DefaultValue = 40, MinValue = 0, MaxValue = 40)]
        public int RVIOSL { get; set; }

        #endregion

        #region Indicators

        /// <summary>
        /// Set in OnInitialize; RVIndex reads through it and throws a NullReferenceException if
        /// read earlier.
        /// </summary>
        private RelativeVolatilityIndexIndicator _indicator;

        #endregion

        #region Outputs
        
        [Output("RVI", Color = OutputColor.Purple, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries RVIndex { get { return _indicator.RvIndex; } }

        [Output("RVI OB Level", Color = OutputColor.Red, Style = LineStyle.Dot, Thickness = 1)]
        public IDataSeries RVIOBLevel { get; private set; }

        [Output("RVI Mid Level", Color = OutputColor.Gray, Style = LineStyle.Dot, Thickness = 1)]
        public IDataSeries RVIMidLevel { get; private set; }

        [Output("RVI OS Level", Color = OutputColor.Red, Style = LineStyle.Dot, Thickness = 1)]
        public IDataSeries RVIOSLevel { get; private set; }

        #endregion

        #region Triggers

        [Trigger("RVI OB Zone")]
        [Trend(Symbol.Stop, OutputColor.Red, Pattern = FillPattern.VerticalLines, SymbolColor = OutputColor.Red)]
        public ITriggerDataSeries RVIOBZone { get; set; }

        [Trigger("RVI OS Zone")]
        [Trend(Symbol.Stop, OutputColor.Blue, Pattern = FillPattern.VerticalLines, SymbolColor = OutputColor.Blue)]
        public ITriggerDataSeries RVIOSZone { get; set; }

        [Trigger("Long Entry Signal")]
        [Alert("Long entry signal detected! The RVI crossed above its OverSold Level.", "others")]
        public ITriggerDataSeries LongEntrySignal { get; set; }

        [Trigger("Long Exit Signal")]
        [Alert("Long exit signal detected! The RVI crossed below its OverBought Level, Mid Level, or OverSold Level.", "others")]
        public ITriggerDataSeries LongExitSignal { get; set; }

        [Trigger("Short Entry Signal")]
        [Alert("Short entry signal detected! The RVI crossed below its OverBought Level.", "others")]
        public ITriggerDataSeries ShortEntrySignal { get; set; }

        [Trigger("Short Exit Signal")]
        [Alert("Short exit signal detected! The RVI crossed above its OverSold Level, Mid Level, or OverBought Level.", "others")]
        public ITriggerDataSeries ShortExitSignal { get; set; }

        #endregion

        #region Private Variables
        
        /// <summary>
        /// Persist between calls and start false; the entry and exit tests read them before they
        /// are reassigned, so each index sees the state left by the previous one.
        /// </summary>
        private bool LongTradeAlert;
        private bool ShortTradeAlert;

        #endregion

        #region Initialize
        
        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<RelativeVolatilityIndexIndicator>(p =>
            {
                p.Price = pr;
                p.StDevPer = stdevper;
                p.Tpr = tpr;
            });

            // The level series are built once from the parameter values read at initialization.
            RVIOBLevel = CreateConstantSeries(RVIOBL);
            RVIOSLevel = CreateConstantSeries(RVIOSL);
            RVIMidLevel = CreateConstantSeries(50);
        }

        #endregion

        #region On Calculate

        protected override void OnCalculate(int index)
        {
            // Zones include the level itself: with the default 60, an RVI of exactly 60 is in the
            // OB zone.
            RVIOBZone[index] = RVIndex[index] >= RVIOBLevel[index];
            RVIOSZone[index] = RVIndex[index] <= RVIOSLevel[index];

            bool LC1 = All.Cross(RVIndex, RVIOSLevel, index);
            bool SC1 = All.Cross(RVIOSLevel, RVIndex, index);
            // SC2 and SEntry1 test the same cross, as do LC1 and RC2. A fall below the OB line is
            // therefore always both a long exit setup and a short entry setup, and a rise above
            // the OS line is always both a long entry and a short exit setup.
            bool SC2 = All.Cross(RVIOBLevel, RVIndex, index);
            bool SC3 = All.Cross(RVIMidLevel, RVIndex, index);
            bool LExit1 = SC1 || SC2 || SC3;
            bool SEntry1 = All.Cross(RVIOBLevel, RVIndex, index);
            bool RC1 = All.Cross(RVIndex, RVIOBLevel, index);
            bool RC2 = All.Cross(RVIndex, RVIOSLevel, index);
            bool RC3 = All.Cross(RVIndex, RVIMidLevel, index);
            bool Sexit1 = RC1 || RC2 || RC3;

            // Since LC1 always makes Sexit1 true, the second clause reduces to no long flag plus
            // LC1, so an open short flag never blocks a long entry here.
            LongEntrySignal[index] = (!LongTradeAlert && !ShortTradeAlert && LC1) || (!LongTradeAlert && Sexit1 && LC1);
            LongExitSignal[index] = LongTradeAlert && LExit1;

            // Likewise SEntry1 implies LExit1. Example: long flag set, no short flag, and RVI goes
            // from 65 to 55 with OB at 60; LExit1 and SEntry1 are both true, so the long exit and
            // the short entry fire on the same bar.
            ShortEntrySignal[index] = (!ShortTradeAlert && !LongTradeAlert && SEntry1) || (!ShortTradeAlert && LExit1 && SEntry1);
            ShortExitSignal[index] = ShortTradeAlert && Sexit1;

            // These results become the gating state for the next index.
            LongTradeAlert = All.SignalFlag(LongEntrySignal, LongExitSignal, index);
            ShortTradeAlert = All.SignalFlag(ShortEntrySignal, ShortExitSignal, index);

            // Orders use live position counts, not the flags, so a buy opens only when no buy
            // position exists and closes only when one does.
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongEntrySignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];
            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortEntrySignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }

        #endregion
    }
#pragma warning restore 1591
}
