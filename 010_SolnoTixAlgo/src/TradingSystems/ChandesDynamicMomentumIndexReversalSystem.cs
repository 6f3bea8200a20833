/*
 * Produces reversal entries and exits from Chande's Dynamic Momentum Index crossing its oversold
 * and overbought levels, and places orders only when the matching position count allows it. Two
 * private flags, LongTradeAlert and ShortTradeAlert, carry the signal state from one OnCalculate
 * call to the next. Each call computes the crossings, writes the entry and exit series while gated
 * by the flags from the previous call, and then recomputes the flags with All.SignalFlag. Finally
 * it maps the signals to OpenBuy, CloseBuy, OpenSell and CloseSell.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Data;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Chande's Dynamic Momentum Index Reversal System", "{8FD47B96-7EDF-4653-9111-F0738DB1C9EB}", Format = @"Chande's Dynamic Momentum Index Reversal System
Chande's DMI (%PriceType%,%stdevPeriods%,%stdevmaper%,%DmiPeriods%,%DmiLowerLimit%,%DmiUpperLimit%) = %DMIndex%, DMI OB/OS Levels = %CDMIOBL% / %CDMIOSL%", IsOverlay = false, Description = @"
Overview

This trading system uses Chande`s Dynamic Momentum Index to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Chande`s DMI crosses above its OverSold Level

Long Exit = Chande`s DMI crosses below its OverBought Level OR Chande`s DMI crosses below its OverSold Level

Short Entry = Chande`s DMI crosses below its OverBought Level

Short Exit = Chande`s DMI crosses above its OverSold Level OR Chande`s DMI crosses above its OverBought Level

")]
    public class ChandesDynamicMomentumIndexReversalSystem : ExtendedTradingSystem, INotAlwaysInTheMarket
    {
        private ChandesDynamicMomentumIndexIndicator _indicator;

        /// <summary>
        /// These keep their value between OnCalculate calls; each call reads what the previous call
        /// stored and overwrites it at the end.
        /// </summary>
        private Boolean LongTradeAlert;
        private Boolean ShortTradeAlert;

        /// <summary>
        /// Marked read-only with a Close default, so the indicator is always fed the value this
        /// parameter holds.
        /// </summary>
        [Parameter("Chande's DMI Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close, IsReadOnly = true)]
        public DataSeriesType PriceType { get; set; }

        [Parameter("Chande's DMI Standard Deviation Periods", ParameterType.Integer, DefaultValue = 5, MinValue = 1)]
        public int StdevPeriods { get; set; }

        [Parameter("Chande's DMI MA of Standard Deviation Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1)]
        public int StdeVmaper { get; set; }

        [Parameter("Chande's DMI MA of Standard Deviation Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType StdevMaType { get; set; }

        [Parameter("Chande's DMI Dynamic Momentum Index Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1)]
        public int DmiPeriods { get; set; }

        [Parameter("Chande's DMI Dynamic Periods Lower Bounds", ParameterType.Integer, DefaultValue = 3)]
        public int DmiLowerLimit { get; set; }

        [Parameter("Chande's DMI Dynamic Periods Upper Bounds", ParameterType.Integer, DefaultValue = 30)]
        public int DmiUpperLimit { get; set; }

        /// <summary>
        /// The ranges put the overbought level at 50 to 100 and the oversold level at 0 to 50, on
        /// either side of the fixed mid line at 50.
        /// </summary>
        [Parameter("Chande's DMI OverBought Level", ParameterType.Integer, DefaultValue = 70, MinValue = 50, MaxValue = 100)]
        public int CDMIOBL { get; set; }

        [Parameter("Chande's DMI OverSold Level", ParameterType.Integer, DefaultValue = 30, MinValue = 0, MaxValue = 50)]
        public int CDMIOSL { get; set; }

        [Output("Chande's DMI", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Blue)]
        public IIndicatorDataSeries DMIndex
        {
            get { return _indicator.IndicatorPlot; }
        }

        [Output("Chande's DMI OB Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries CDMIOBLevel { get; private set; }

        [Output("Chande's DMI Mid Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Grey)]
        public IDataSeries CDMIMidLevel { get; private set; }

        [Output("Chande's DMI OS Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries CDMIOSLevel { get; private set; }

        [Alert("Long exit signal detected!", "others")]
        [Trigger("Long Exit Signal")]
        [Graphics(Symbol.Exit, OutputColor.Blue, SymbolLocation.Above)]
        public virtual ITriggerDataSeries LongExitSignal { get; set; }

        [Alert("Short exit signal detected!", "others")]
        [Trigger("Short exit Signal")]
        [Graphics(Symbol.Exit, OutputColor.Red, SymbolLocation.Below)]
        public virtual ITriggerDataSeries ShortExitSignal { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _indicator = CreateIndicator<ChandesDynamicMomentumIndexIndicator>(i =>
            {
                i.DmiLowerLimit = DmiLowerLimit;
                i.DmiPeriods = DmiPeriods;
                i.DmiUpperLimit = DmiUpperLimit;
                i.Mode = ChandesDynamicMomentumIndexIndicatorMode.DynamicMomentumIndex;
                i.PriceType = PriceType;
                i.StdeVmaper = StdeVmaper;
                i.StdevMaType = StdevMaType;
                i.StdevPeriods = StdevPeriods;
            }
           );

            CDMIOBLevel = CreateConstantSeries(CDMIOBL);
            CDMIOSLevel = CreateConstantSeries(CDMIOSL);
            CDMIMidLevel = CreateConstantSeries(50);
        }

        protected override void OnCalculate(Int32 index)

        {
            // OSup is the index rising through the oversold level, OSDn is it falling through that
            // level, and OBDn is it falling through the overbought level.
            var OSup = All.Cross(DMIndex, CDMIOSLevel, index);
            var OSDn = All.Cross(CDMIOSLevel, DMIndex, index);

            var OBDn = All.Cross(CDMIOBLevel, DMIndex, index);
            // The second Cross is the same test as OBDn, so a long exit is a fall through either
            // level.
            var LongExitsignaldn = OSDn || All.Cross(CDMIOBLevel, DMIndex, index);

            // The second term is the same test as OSup, so ShortExitsignalup is true whenever OSup
            // is.
            var ShortExitsignalup = All.Cross(DMIndex, CDMIOBLevel, index) || All.Cross(DMIndex, CDMIOSLevel, index);

            LongSignal[index] = LongTradeAlert == false && ShortTradeAlert == false && OSup != false || (LongTradeAlert == true || ShortExitsignalup == false ? false : OSup);
            // An exit is only written while the matching flag from the previous call is set;
            // otherwise it is false.
            LongExitSignal[index] = LongTradeAlert == false ? false : LongExitsignaldn;
            // Because LongExitsignaldn includes OBDn, this reduces to "no short flag and OBDn",
            // the mirror of the long line.
            ShortSignal[index] = ShortTradeAlert == false && LongTradeAlert == false && OBDn != false || (ShortTradeAlert == true || LongExitsignaldn == false ? false : OBDn);
            ShortExitSignal[index] = ShortTradeAlert == false ? false : ShortExitsignalup;

            // Must run after all four signal series are written for this index, since the flags
            // are built from them and gate the next call.
            LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
            ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);

            // Opening needs no open buy position and closing needs at least one, so a repeated
            // entry signal doesn't stack positions; the sell side works the same way.
            OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
            CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];

            OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
            CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
        }
    }
}
