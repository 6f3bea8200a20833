/*
 * Turns crosses of a Relative Volatility Index over two user-set entry levels into long and short
 * signals, with an optional filter. OnInitialize passes the price, RVI period and standard
 * deviation period to the indicator and creates five constant series. Each OnCalculate call writes
 * the raw setups, then the signals chosen by SDS, then calls SetBuySellTriggers. No state is kept
 * between calls.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using System;

namespace SolnoTix.Algo.Data.TradingSystems
{

    /// <summary>
    /// Does not implement INotAlwaysInTheMarket; each signal is an entry in one direction.
    /// </summary>
    [TradingSystem("Relative Volatility Index (RVI) Cross System",
                            "{0CF4C31E-CC43-4FFE-B15D-0BE12ADEF084}",
                            Format = "Relative Volatility Index (RVI) Cross System\nRVI (%pr%,%stdevper%,%tpr%) = %RVIndex%, RVI LL = %RVILL%, RVI SL = %RVISL%",
                            IsOverlay = false,
                            Description = @"
Overview

This trading system uses the Relative Volatility Index (RVI) indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = RVI crosses above its Long Entry Level

Short Signal = RVI crosses below its Short Entry Level

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

")]
    public class RelativeVolatilityIndexCrossSystem : ExtendedTradingSystem
    {
        #region Parameters

        [Parameter("RVI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType pr { get; set; }

        /// <summary>
        /// Passed to the indicator as StDevPer. The shown code applies no bounds beyond the
        /// parameter's 1..9999 limits.
        /// </summary>
        [Parameter("RVI Std. Deviation Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 9999)]
        public int stdevper { get; set; }

        [Parameter("RVI Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int tpr { get; set; }

        /// <summary>
        /// With both defaults at 50 the long and short lines coincide, so an RVI moving from 48 to
        /// 52 is a long setup and a move from 52 to 48 is a short setup.
        /// </summary>
        [Parameter("RVI Long Entry Level", ParameterType.Integer, DefaultValue = 50, MinValue = 50, MaxValue = 100)]
        public int RVILL { get; set; }

        [Parameter("RVI Short Entry Level", ParameterType.Integer, DefaultValue = 50, MinValue = 0, MaxValue = 50)]
        public int RVISL { get; set; }

        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = AlertMethod.AlertForAllSignals)]
        public AlertMethod SDS { get; set; }

        #endregion

        #region Indicators

        /// <summary>
        /// Assigned in OnInitialize; RVIndex reads through it, so reading RVIndex before
        /// initialization throws a NullReferenceException.
        /// </summary>
        RelativeVolatilityIndexIndicator _indicator;

        [Output("RVI", Style = LineStyle.Histogram, Thickness = 2, Color = OutputColor.MediumSlateBlue)]
        public IIndicatorDataSeries RVIndex { get { return _indicator.RvIndex; } }

        [Output("RVI Long Entry Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IDataSeries RVILLevel { get; private set; }

        [Output("RVI Short Entry Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IDataSeries RVISLevel { get; private set; }

        [Output("RVI OB Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries RVIOBLevel { get; private set; }

        [Output("RVI Mid Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Silver)]
        public IDataSeries RVIMidLevel { get; private set; }

        [Output("RVI OS Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries RVIOSLevel { get; private set; }
        #endregion

        #region Visuals




        #endregion

        #region Triggers

        public ITriggerDataSeries LongSetup { get; set; }

        public ITriggerDataSeries ShortSetup { get; set; }

        #endregion

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Create the system's high-level components
            _indicator = CreateIndicator<RelativeVolatilityIndexIndicator>(p =>
            {
                p.Price = this.pr;
                p.Tpr = this.tpr;
                p.StDevPer = this.stdevper;


            });

            // Create the system's Outputs
            RVIOBLevel = CreateConstantSeries(60);
            RVIOSLevel = CreateConstantSeries(30);
            RVIMidLevel = CreateConstantSeries(40);
            RVILLevel = CreateConstantSeries(RVILL);
            RVISLevel = CreateConstantSeries(RVISL);

        }


        protected override void OnCalculate(int index)
        {


            // Calculate Signals
            LongSetup[index] = All.Cross(RVIndex, RVILLevel, index);

            // With the level first, the RVI is falling through the short level, mirroring
            // LongSetup.
            ShortSetup[index] = All.Cross(RVISLevel, RVIndex, index);



            // Export Signals
            LongSignal[index] = (int)SDS == 0 ? LongSetup[index] : All.SignalRemove(LongSetup, ShortSetup, index);
            // When SDS has the underlying value 0, raw setups are exported. Otherwise each side
            // goes through All.SignalRemove, paired with the opposite setup, before
            // SetBuySellTriggers reads the signals.
            ShortSignal[index] = (int)SDS == 0 ? ShortSetup[index] : All.SignalRemove(ShortSetup, LongSetup, index);

            // Set Buy and Sell Triggers
            SetBuySellTriggers(index);
        }

    }


}
