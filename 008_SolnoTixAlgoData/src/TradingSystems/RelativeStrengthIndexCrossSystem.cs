/*
 * Turns RSI crosses of two user-set entry levels into long and short signals, which can optionally
 * be filtered. OnInitialize creates the RSI indicator from pr and tpr, plus five constant series.
 * Each OnCalculate call writes the raw setups first, then the exported signals chosen by SDS, and
 * finally calls SetBuySellTriggers. This class keeps no state between calls.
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
    /// Unlike the reversal systems, this one does not implement INotAlwaysInTheMarket: every signal
    /// here is an entry in one direction.
    /// </summary>
    [TradingSystem("Relative Strength Index (RSI) Cross System",
                            "{DC88ADDB-564C-4781-8E17-B2C6210265BC}",
                            IsOverlay = false,
                            Format = "Relative Strength Index (RSI) Cross System\nRSI (%pr%,%tpr%) = %RSIndex%, RSI LL = %RSILL%, RSI SL = %RSISL%",
                            Description = @"Overview

This trading system uses the Relative Strength Index (RSI) indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = RSI crosses above its Long Entry Level

Short Signal = RSI crosses below its Short Entry Level

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.
")]
    public class RelativeStrengthIndexCrossSystem : ExtendedTradingSystem
    {
        #region Parameters

        [Parameter("RSI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType pr { get; set; }

        [Parameter("RSI Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int tpr { get; set; }

        /// <summary>
        /// With both defaults at 50 the long and short lines coincide, so an RSI move from 45 to 55
        /// is a long setup. If this is raised to 60, the same move produces neither setup.
        /// </summary>
        [Parameter("RSI Long Entry Level", ParameterType.Integer, DefaultValue = 50, MinValue = 50, MaxValue = 100)]
        public int RSILL { get; set; }

        [Parameter("RSI Short Entry Level", ParameterType.Integer, DefaultValue = 50, MinValue = 0, MaxValue = 50)]
        public int RSISL { get; set; }

        [Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = AlertMethod.AlertForAllSignals)]
        public AlertMethod SDS { get; set; }

        #endregion

        #region Indicators

        /// <summary>
        /// Assigned in OnInitialize; RSIndex reads through it, so reading RSIndex before
        /// initialization throws a NullReferenceException.
        /// </summary>
        RelativeStrengthIndexIndicator _indicator;

        [Output("RSI", Style = LineStyle.Histogram, Thickness = 2, Color = OutputColor.RoyalBlue)]
        public IIndicatorDataSeries RSIndex { get { return _indicator.RsIndex; } }

        [Output("RSI Long Entry Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IDataSeries RSILLevel { get; private set; }

        [Output("RSI Short Entry Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IDataSeries RSISLevel { get; private set; }

        [Output("RSI OB Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries RSIOBLevel { get; private set; }

        [Output("RSI Mid Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Silver)]
        public IDataSeries RSIMidLevel { get; private set; }

        [Output("RSI OS Level", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IDataSeries RSIOSLevel { get; private set; }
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
            _indicator = CreateIndicator<RelativeStrengthIndexIndicator>(p =>
            {
                p.Price = this.pr;
                p.Tpr = this.tpr;

            });

            // Create the system's Outputs
            RSIOBLevel = CreateConstantSeries(70);
            RSIOSLevel = CreateConstantSeries(30);
            RSIMidLevel = CreateConstantSeries(50);
            RSILLevel = CreateConstantSeries(RSILL);
            RSISLevel = CreateConstantSeries(RSISL);

        }


        protected override void OnCalculate(int index)
        {


            // Calculate Signals
            LongSetup[index] = All.Cross(RSIndex, RSILLevel, index);

            // With the level first, the RSI is falling through the short level, so this is the
            // mirror of LongSetup.
            ShortSetup[index] = All.Cross(RSISLevel, RSIndex, index);



            // Export Signals
            LongSignal[index] = (int)SDS == 0 ? LongSetup[index] : All.SignalRemove(LongSetup, ShortSetup, index);
            // When SDS has the underlying value 0, every setup is passed through unchanged. Any
            // other value sends each side through All.SignalRemove, paired with the opposite setup
            // series. Both signals are written before SetBuySellTriggers runs.
            ShortSignal[index] = (int)SDS == 0 ? ShortSetup[index] : All.SignalRemove(ShortSetup, LongSetup, index);

            // Set Buy and Sell Triggers
            SetBuySellTriggers(index);
        }

    }


}
