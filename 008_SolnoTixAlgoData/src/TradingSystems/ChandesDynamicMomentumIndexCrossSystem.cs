/*
 * Builds a Chande's Dynamic Momentum Index indicator from the system's parameters and turns its
 * crossings of two fixed entry levels into long and short signals. OnInitialize must run first,
 * because it creates the indicator behind DMIndex and the constant level series that OnCalculate
 * compares against. Each OnCalculate call fills the two setup series for one bar, derives the
 * signals from them according to SDS, and then calls SetBuySellTriggers. The 70, 30 and 50 lines
 * are drawn for reference only and take no part in the signals.
 */
using System;
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.TradingSystems
{
    /// <summary>
    ///     The "Chande's Dynamic Momentum Index (DMI) Cross" trading system uses Chande's Dynamic Momentum Index
    ///     to generate signals for potential trading opportunities.
    ///     A "Long" signal is generated when Chande's DMI indicator crosses above its "Long Entry" level.
    ///     A "Short" signal is generated when Chande's DMI indicator crosses below its "Short Entry" level.
    /// </summary>
    /// <seealso cref="SolnoTix.Algo.Data.TradingSystems.ExtendedTradingSystem" />
    /// <seealso cref="IxneDor.Algo.Interfaces.ITriggerDataSeriesProvider" />
    [TradingSystem("Chande's Dynamic Momentum Index Cross System",
        "{13109A4B-44FC-4D59-94D6-287F90420142}",
        Description = @"
Overview

This trading system uses Chande`s Dynamic Momentum Index to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = Chande`s DMI crosses above its Long Entry Level

Short Signal = Chande`s DMI crosses below its Short Entry Level

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

",
        Format = "Chande's Dynamic Momentum Index Cross System\nChande's DMI (%PriceType%,%stdevPeriods%,%stdevmaper%,%DmiPeriods%,%DmiLowerLimit%,%DmiUpperLimit%) = %DMIndex%, DMI LL = %DmiLL%, DMI SL = %DmiSL%",
        IsOverlay = false)]
    public class ChandesDynamicMomentumIndexCrossSystem : ExtendedTradingSystem
    {
        /// <summary>
        /// Holds null until OnInitialize runs, so DMIndex cannot be read any earlier.
        /// </summary>
        private ChandesDynamicMomentumIndexIndicator _indicator;

        #region Parameters

        [Parameter("Chande's DMI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice)]
        public DataSeriesType PriceType { get; set; }

        [Parameter("Chande's DMI Standard Deviation Periods", ParameterType.Integer, DefaultValue = 5, MinValue = 1)]
        public int StdevPeriods { get; set; }

        [Parameter("Chande's DMI MA of Standard Deviation Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1)]
        public int StdeVmaper { get; set; }

        [Parameter("Chande's DMI MA of Standard Deviation Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType StdevMaType { get; set; }

        [Parameter("Chande's DMI Dynamic Momentum Index Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1)]
        public int DmiPeriods { get; set; }

        /// <summary>
        /// This and the upper bound are passed unchanged to the indicator; unlike the period
        /// parameters, neither declares a minimum here.
        /// </summary>
        [Parameter("Chande's DMI Dynamic Periods Lower Bounds", ParameterType.Integer, DefaultValue = 3)]
        public int DmiLowerLimit { get; set; }

        [Parameter("Chande's DMI Dynamic Periods Upper Bounds", ParameterType.Integer, DefaultValue = 30)]
        public int DmiUpperLimit { get; set; }

        /// <summary>
        /// The long level is declared from 50 to 100 and the short level from 0 to 50, so within
        /// those ranges the long level is never below the short one. With both at the default 50, a
        /// move from 48 to 52 is a long setup and a move from 52 to 48 is a short setup.
        /// </summary>
        [Parameter("Chande's DMI Long Entry Level", ParameterType.Integer, DefaultValue = 50, MinValue = 50, MaxValue = 100)]
        public int DmiLL { get; set; }

        [Parameter("Chande's DMI Short Entry Level", ParameterType.Integer, DefaultValue = 50, MinValue = 0, MaxValue = 50)]
        public int DmiSL { get; set; }

        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlwaysInTheMarket)]
        public SignalMethod SDS { get; set; }

        #endregion Parameters

        #region Output

        [Output("Chande's DMI", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Blue)]
        public IIndicatorDataSeries DMIndex => _indicator.IndicatorPlot;

        [Output("Chande's DMI Long Entry Level", Style = LineStyle.Points, Thickness = 1, Color = OutputColor.Blue)]
        public IDataSeries CDMILLevel { get; private set; }

        [Output("Chande's DMI Short Entry Level", Style = LineStyle.Points, Thickness = 1, Color = OutputColor.Blue)]
        public IDataSeries CDMISLevel { get; private set; }

        [Output("Chande's DMI OB Level", Style = LineStyle.Points, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries CDMIOBLevel { get; private set; }

        [Output("Chande's DMI Mid Level", Style = LineStyle.Points, Thickness = 1, Color = OutputColor.Gray)]
        public IDataSeries CDMIMidLevel { get; private set; }

        [Output("Chande's DMI OS Level", Style = LineStyle.Points, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries CDMIOSLevel { get; private set; }

        #endregion Output

        /// <summary>
        /// These hold the raw crossing events apart from LongSignal and ShortSignal, so that
        /// SignalRemove can compare the two setup histories with each other.
        /// </summary>
        public ITriggerDataSeries LongSetup { get; set; }
        public ITriggerDataSeries ShortSetup { get; set; }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Copies every indicator parameter across and fixes the mode to the dynamic momentum
            // index, so DMIndex reads the DMI line.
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
            });
            // These are fixed reference lines at 70, 30 and 50; only the CDMILLevel and CDMISLevel
            // series below feed the crossing tests.
            CDMIOBLevel = CreateConstantSeries(70);
            CDMIOSLevel = CreateConstantSeries(30);
            CDMIMidLevel = CreateConstantSeries(50);
            // The entry levels are copied once here as int values, so changing DmiLL or DmiSL
            // after initialization does not move these lines.
            CDMILLevel = CreateConstantSeries(DmiLL);
            CDMISLevel = CreateConstantSeries(DmiSL);
        }

        protected override void OnCalculate(int index)
        {
            // The argument order sets the direction. The DMI first against the long level is the
            // long test, and the short test swaps the order so that the short level comes first.
            LongSetup[index] = All.Cross(DMIndex, CDMILLevel, index);
            ShortSetup[index] = All.Cross(CDMISLevel, DMIndex, index);
            // With SDS set to AlertForAll, both setups pass straight through, so long and short
            // signals can fire on consecutive bars. In the other mode, SignalRemove gets the
            // opposing setup series as its second argument.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));
            // Called only after both signal series are filled for this bar; the trade triggers
            // come from the inherited helper.
            SetBuySellTriggers(index);
        }
    }
}
