/*
 * Turns Chande's Dynamic Momentum Index into long and short signals whenever the index crosses a
 * configurable long or short entry level. OnInitialize builds the indicator and the constant level
 * series once, and OnCalculate then runs per bar index. On each bar it first records the raw
 * crossings in LongSetup and ShortSetup. It then derives LongSignal and ShortSignal from them, and
 * last hands those to SetBuySellTriggers. The SDS parameter decides whether every crossing becomes
 * a signal or whether both setup series go through All.SignalRemove first.
 */
using System;
using System.ComponentModel;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Data;

using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Chande's Dynamic Momentum Index Cross System", "{13109A4B-44FC-4D59-94D6-287F90420142}", Format = @"Chande's Dynamic Momentum Index Cross System
Chande's DMI (%PriceType%,%stdevPeriods%,%stdevmaper%,%DmiPeriods%,%DmiLowerLimit%,%DmiUpperLimit%) = %DMIndex%, DMI LL = %DmiLL%, DMI SL = %DmiSL%", IsOverlay = false, Description = @"
Overview

This trading system uses Chande`s Dynamic Momentum Index to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = Chande`s DMI crosses above its Long Entry Level

Short Signal = Chande`s DMI crosses below its Short Entry Level

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

")]
    public class ChandesDynamicMomentumIndexCrossSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Assigned only in OnInitialize; the DMIndex getter dereferences it, so reading that
        /// output before initialization throws a NullReferenceException.
        /// </summary>
        ChandesDynamicMomentumIndexIndicator _indicator;
        [Parameter("Chande's DMI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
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
        /// The ranges keep the long level at 50 or above and the short level at 50 or below, so the
        /// long level is never under the short one; with the defaults both sit on 50.
        /// </summary>
        [Parameter("Chande's DMI Long Entry Level", ParameterType.Integer, DefaultValue = 50, MinValue = 50, MaxValue = 100)]
        public int DmiLL { get; set; }

        [Parameter("Chande's DMI Short Entry Level", ParameterType.Integer, DefaultValue = 50, MinValue = 0, MaxValue = 50)]
        public int DmiSL { get; set; }

        /// <summary>
        /// With AlertForAll each raw crossing becomes a signal; any other value makes OnCalculate
        /// use the All.SignalRemove result instead.
        /// </summary>
        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
        public SignalMethod SDS { get; set; }

        [Output("Chande's DMI", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Blue)]
        public IIndicatorDataSeries DMIndex
        {
            get { return _indicator.IndicatorPlot; }
        }

        [Output("Chande's DMI Long Entry Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Blue)]
        public IDataSeries CDMILLevel { get; private set; }

        [Output("Chande's DMI Short Entry Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Blue)]
        public IDataSeries CDMISLevel { get; private set; }

        [Output("Chande's DMI OB Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries CDMIOBLevel { get; private set; }

        [Output("Chande's DMI Mid Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Grey)]
        public IDataSeries CDMIMidLevel { get; private set; }

        [Output("Chande's DMI OS Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries CDMIOSLevel { get; private set; }

        /// <summary>
        /// Held as series rather than locals because All.SignalRemove is given the whole series,
        /// not just one value.
        /// </summary>
        public ITriggerDataSeries LongSetup { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Mode is fixed to DynamicMomentumIndex, and the parameter values are copied into the
            // indicator here, once, at initialization.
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

            // These 70/30/50 lines are fixed and only plotted; OnCalculate reads none of them.
            CDMIOBLevel = CreateConstantSeries(70);
            CDMIOSLevel = CreateConstantSeries(30);
            CDMIMidLevel = CreateConstantSeries(50);
            // The entry levels are taken from DmiLL and DmiSL at initialization; the int values
            // are copied, so changing the parameters later doesn't move these series.
            CDMILLevel = CreateConstantSeries(DmiLL);
            CDMISLevel = CreateConstantSeries(DmiSL);
        }

        protected override void OnCalculate(Int32 index)
        {
            // Argument order sets the direction: the DMI-first call gives the upward long setup,
            // and the level-first call gives the downward short setup.
            LongSetup[index] = All.Cross(DMIndex, CDMILLevel, index);
            ShortSetup[index] = All.Cross(CDMISLevel, DMIndex, index);

            // If is a method call, so both branches are evaluated on every bar, and
            // All.SignalRemove runs even in AlertForAll mode. The short line mirrors this with the
            // two setup series passed in swapped order.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));

            // Called only after both signal series are written for this index.
            SetBuySellTriggers(index);
        }
    }
}
