/*
 * Plugs a KeltnerChannelsIndicator into KeltnerBreakoutSystemBase, which runs all per-bar
 * breakout, confirmation and signal logic. This class only configures the indicator and exposes
 * its middle, upper and lower channel series. Only Period is passed to the indicator. The base's
 * OnInitialize runs before the indicator is created so the base price series exist first.
 */
using SolnoTix;
using SolnoTix.Algo;

using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Indicators;


namespace SolnoTix.Algo.TradingSystems
{
    [TradingSystem("Keltner Channels Breakout System",
@"{89C9064D-1B80-4054-931B-ABFFD649F050}",
Format = @"Keltner Channels Breakout System
UC / MC / LC (%Period%) = %UpperKB% / %MidKB% / %LowerKB%",
IsOverlay = true, Description = @"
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
        #region Parameters

        /// <summary>
        /// The single length handed to the indicator; it is read once, in OnInitialize.
        /// </summary>
        [Parameter("Keltner Channels SMA Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1)]
        public int Period { get; set; }

        #endregion

        #region Private Fields

        /// <summary>
        /// Backs all three channel getters, which are valid only once OnInitialize has created it.
        /// </summary>
        KeltnerChannelsIndicator _indicator;

        #endregion

        #region Outputs

        [Output("Keltner Middle Channel", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries MidKB
        {
            get
            {
                return _indicator.MidKB;
            }
        }

        /// <summary>
        /// The base tests Close crossing above this channel for long breakouts and the lower
        /// channel crossing above Close for short ones.
        /// </summary>
        [Output("Keltner Upper Channel", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Violet)]
        public override IIndicatorDataSeries UpperKB
        {
            get
            {
                return _indicator.UpperKB;
            }
        }

        [Output("Keltner Lower Channel", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Violet)]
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

            // Created after base.OnInitialize, so the base's price series and this indicator are
            // both ready before the first OnCalculate.
            _indicator = CreateIndicator<KeltnerChannelsIndicator>(i => i.Period = Period);
        }
        #endregion
    }

}
