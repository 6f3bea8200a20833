/*
 * Supplies upper and lower Keltner band series to KeltnerBreakoutSystemBase, which does all the
 * per-bar breakout and confirmation work, since this class defines no OnCalculate. OnInitialize
 * first lets the base create its price series, then builds a KeltnerBandsIndicator from the EMA
 * periods, ATR periods and ATR multiple. The three output properties only read that indicator's
 * series, so none of them can be used before initialization.
 */
using System;

using SolnoTix;
using SolnoTix.Algo;

using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Indicators;


namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Keltner Bands Breakout System",
@"{4F641B03-9DE9-460B-AE7E-F076051C004C}",
Format = @"Keltner Bands Breakout System
UB / MB / LB (%Pds1%,%Pds2%,%Mult%) = %UpperKB% / %MidKB% / %LowerKB%",
IsOverlay = true, Description = @"
Overview

This trading system uses the Keltner Bands to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = Price breaks out above the Upper Keltner Band; an optional price confirmation setting is available - if used the Close price must cross above the High price of the breakout bar within the following 2 bars

Short Signal = Price breaks out below the Lower Keltner Band; an optional price confirmation setting is available - if used the Close price must cross below the Low price of the breakout bar within the following 2 bars

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

")]
    public class KeltnerBandsBreakoutSystem : KeltnerBreakoutSystemBase
    {
        #region Parameters

        /// <summary>
        /// Pds1, Pds2 and Mult are read only once, in OnInitialize, when the indicator is created.
        /// </summary>
        [Parameter("Keltner Bands EMA Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1)]
        public int Pds1 { get; set; }

        [Parameter("Keltner Bands ATR Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1)]
        public int Pds2 { get; set; }

        [Parameter("Keltner Bands ATR Multiple", ParameterType.Double, DefaultValue = 2.5, MinValue = 0.1, MaxValue = 10)]
        public double Mult { get; set; }

        #endregion

        #region Private Fields

        /// <summary>
        /// Created in OnInitialize; it is the only source of every band series exposed below.
        /// </summary>
        KeltnerBandsIndicator _indicator;

        #endregion

        #region Outputs


        [Output("(Middle EMA)", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries MidKB
        {
            get
            {
                return _indicator.MidKB;
            }
        }

        /// <summary>
        /// Overrides the abstract base member; the base tests Close crossing above this series to
        /// detect a long breakout.
        /// </summary>
        [Output("(Upper Band)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Violet)]
        public override IIndicatorDataSeries UpperKB
        {
            get
            {
                return _indicator.UpperKB;
            }
        }

        /// <summary>
        /// The base detects a short breakout when this series crosses above Close.
        /// </summary>
        [Output("(Lower Band)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Violet)]
        public override IIndicatorDataSeries LowerKB
        {
            get
            {
                return _indicator.LowerKB;
            }
        }

        #endregion

        #region Protected Methods

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // base.OnInitialize runs first so the base's High, Close and Low series exist.
            // Creating the indicator afterwards makes the band getters valid before any
            // OnCalculate.
            _indicator = CreateIndicator<KeltnerBandsIndicator>(i => { i.Pds1 = Pds1; i.Pds2 = Pds2; i.Mult = Mult; });
        }
        #endregion
    }

}
