/*
 * Supplies Keltner Channels, driven by a single SMA period, to the shared breakout logic in
 * KeltnerBreakoutSystemBase. That base class does all per-bar signal work, confirmation and
 * filtering through the UpperKB and LowerKB overrides here. OnInitialize runs the base setup first
 * and then builds the channel indicator. The three channel properties forward to that indicator,
 * so they are readable only after initialisation.
 */
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Data.Indicators;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using IxneDor.Algo.Interfaces;
using IxneDor.Algo;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Keltner Channels Breakout System", "{89C9064D-1B80-4054-931B-ABFFD649F050}",
     Format = @"Keltner Channels Breakout System
UC / MC / LC (%Period%) = %UpperKB% / %MidKB% / %LowerKB%", IsOverlay = true,
     Description = @"
Overview

This trading system uses the Keltner Channels to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = Price breaks out above the Upper Keltner Channel; an optional price confirmation setting is available - if used the Close price must cross above the High price of the breakout bar within the following 2 bars

Short Signal = Price breaks out below the Lower Keltner Channel; an optional price confirmation setting is available - if used the Close price must cross below the Low price of the breakout bar within the following 2 bars

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

")]
    public class KeltnerChannelsBreakoutSystem : KeltnerBreakoutSystemBase
    {
        /// <summary>
        /// This is assigned in OnInitialize, and every channel output reads through it.
        /// </summary>
        private KeltnerChannelsIndicator _indicator;

        #region Settings

        /// <summary>
        /// The attribute requires this to be at least 1. It is the only setting passed to the
        /// channel indicator.
        /// </summary>
        [Parameter("Keltner Channels SMA Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1)]
        public int Period { get; set; }

        #endregion

        #region Output

        [Output("Keltner Middle Channel", Style = LineStyle.Dash, Color = OutputColor.Sienna, Thickness = 1)]
        public IIndicatorDataSeries MidKB
        {
            get { return _indicator.MidKB; }
        }

        /// <summary>
        /// The base signals a long breakout when Close crosses above this channel.
        /// </summary>
        [Output("Keltner Upper Channel", Style = LineStyle.Solid, Color = OutputColor.SkyBlue, Thickness = 1)]
        public override IIndicatorDataSeries UpperKB
        {
            get { return _indicator.UpperKB; }
        }
        /// <summary>
        /// The base signals a short breakout when this channel crosses above Close.
        /// </summary>
        [Output("Keltner Lower Channel", Style = LineStyle.Solid, Color = OutputColor.SkyBlue, Thickness = 1)]
        public override IIndicatorDataSeries LowerKB
        {
            get { return _indicator.LowerKB; }
        }

        #endregion

        #region Initialize

        protected override void OnInitialize()
        {
            // The base runs first so its price series exist before the channel indicator is
            // created.
            base.OnInitialize();

            _indicator = CreateIndicator<KeltnerChannelsIndicator>(i =>
               {
                   i.Period = Period;
               });
        }

        #endregion

    }
}
