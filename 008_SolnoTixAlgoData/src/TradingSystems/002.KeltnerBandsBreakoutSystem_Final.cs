/*
 * Supplies Keltner Bands, built from an EMA period, an ATR period and an ATR multiple, to the
 * shared breakout logic in KeltnerBreakoutSystemBase. The base does all per-bar signal work and
 * reaches these bands only through the UpperKB and LowerKB overrides declared here. OnInitialize
 * runs the base setup first and then builds the band indicator from the three settings. Every band
 * property forwards to that indicator, so none can be read before initialisation.
 */
using System;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using IxneDor.Algo.Interfaces;
using IxneDor.Algo;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Keltner Bands Breakout System", "{4F641B03-9DE9-460B-AE7E-F076051C004C}",
     Format = @"Keltner Bands Breakout System
UB / MB / LB (%Pds1%,%Pds2%,%Mult%) = %UpperKB% / %MidKB% / %LowerKB%", IsOverlay = true,
     Description = @"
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
        #region Member

        /// <summary>
        /// This is assigned in OnInitialize, and all three band outputs read through it.
        /// </summary>
        private KeltnerBandsIndicator _indicator;

        #endregion

        #region Settings

        [Parameter("Keltner Bands EMA Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1)]
        public int Pds1 { get; set; }
        [Parameter("Keltner Bands ATR Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1)]
        public int Pds2 { get; set; }
        /// <summary>
        /// The attribute limits this to 0.1..10. It is handed to the indicator once, at
        /// initialisation.
        /// </summary>
        [Parameter("Keltner Bands ATR Multiple", ParameterType.Double, DefaultValue = 2.5, MinValue = 0.1, MaxValue = 10)]
        public double Mult { get; set; }

        #endregion

        #region Output

        [Output("(Middle EMA)", Style = LineStyle.Dash, Color = OutputColor.Sienna, Thickness = 1)]
        public IIndicatorDataSeries MidKB
        {
            get { return _indicator.MidKB; }
        }
        /// <summary>
        /// The base detects an upward breakout when Close crosses above this series.
        /// </summary>
        [Output("(Upper Band)", Style = LineStyle.Solid, Color = OutputColor.SkyBlue, Thickness = 1)]
        public override IIndicatorDataSeries UpperKB
        {
            get { return _indicator.UpperKB; }
        }
        /// <summary>
        /// The base detects a downward breakout when this series crosses above Close.
        /// </summary>
        [Output("(Lower Band)", Style = LineStyle.Solid, Color = OutputColor.SkyBlue, Thickness = 1)]
        public override IIndicatorDataSeries LowerKB
        {
            get { return _indicator.LowerKB; }
        }

        #endregion

        #region Initialize

        protected override void OnInitialize()
        {
            // The base runs first so its High, Close and Low series exist alongside the bands
            // before any OnCalculate call.
            base.OnInitialize();

            _indicator = CreateIndicator<KeltnerBandsIndicator>(i =>
            {
                i.Pds1 = Pds1;
                i.Pds2 = Pds2;
                i.Mult = Mult;
            });
        }
        #endregion
    }
}
