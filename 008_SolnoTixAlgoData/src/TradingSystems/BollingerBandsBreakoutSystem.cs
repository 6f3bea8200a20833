/*
 * Breakout variant of the Bollinger Bands system, which fills LongSetup and ShortSetup for the
 * base class to turn into signals and triggers. A breakout is a Close cross over the Upper Band,
 * or under the Lower Band. With price confirmation on, the High (or Low) of the latest breakout
 * bar is stored in the PCL output while that breakout is at most 2 bars old. The setup then fires
 * only when Close crosses that stored level inside the same window. With confirmation off, the
 * band cross alone is the setup.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Bollinger Bands Breakout System", "{67C9017F-6FF8-4694-B1BD-179061AA00E6}",
        Format =
            "Bollinger Bands Breakout System\nUB / MB / LB (%Price%,%Period%,%MAType%,%StandardDeviations%) = %UB% / %MB% / %LB%",
        IsOverlay = true, Description = @"
Overview

This trading system uses the Bollinger Bands to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = Price breaks out above the Upper Bollinger Band; an optional price confirmation setting is available - if used the Close price must cross above the High price of the breakout bar within the following 2 bars

Short Signal = Price breaks out below the Lower Bollinger Band; an optional price confirmation setting is available - if used the Close price must cross below the Low price of the breakout bar within the following 2 bars

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.


")]
    public class BollingerBandsBreakoutSystem : BollingerBandsSystemBase
    {
        [Parameter("Require Price Confirmation of Breakout?", ParameterType.Enumeration, DefaultValue = YesNo.Yes, Order = 11)]
        public YesNo PriceConfirmation { get; set; }

        #region Outputs
        [Output("Long Signal PCL", Color = OutputColor.Green, Style = LineStyle.Points, Thickness = 2)]
        public IIndicatorDataSeries LongEntryCond3_PCL { get; set; }

        [Output("Short Signal PCL", Color = OutputColor.Red, Style = LineStyle.Points, Thickness = 2)]
        public IIndicatorDataSeries ShortEntryCond3_PCL { get; set; }
        #endregion

        public ITriggerDataSeries LongEntryCond1
        {
            get; set;
        }

        public ITriggerDataSeries ShortEntryCond1
        {
            get; set;
        }

        protected override void IntermediateCalculations(int index)
        {
            #region Long Conditions

            // Close price crosses above the Upper Band
            LongEntryCond1[index] = AnalysisTools.Cross(C, UB, index);

            // The breakout happened within the last 2 bars
            var longEntryCond2 = AnalysisTools.BarsSince(LongEntryCond1, index) <= 2;

            // The PCL level is written only inside the 2-bar window and only with confirmation on.
            // Bars outside the window leave the series untouched at that index.
            if (longEntryCond2 && PriceConfirmation == YesNo.Yes)
            {
                // Looks back to the most recent bar where LongEntryCond1 held and takes H there.
                // Example: breakout at bar 10 with High 105, Close 103 at bar 11 and 106 at bar
                // 12. BarsSince is 2 at bar 12, Close crosses above 105, and LongSetup is true. At
                // bar 13 the window has closed.
                LongEntryCond3_PCL[index] = AnalysisTools.ValueWhen(H, index, 1, i => LongEntryCond1[i]);
            }

            // Close price then crosses above the high of the breakout bar
            var longEntryCond3 = AnalysisTools.Cross(C, LongEntryCond3_PCL, index);
            // With confirmation set to No, the raw band cross is used directly; otherwise the
            // signal needs a recent breakout plus a Close cross over the stored High.
            LongSetup[index] = If(PriceConfirmation == YesNo.No, LongEntryCond1[index], longEntryCond2 && longEntryCond3);

            #endregion

            #region Short Conditions

            // Close price crosses below the Lower Band
            ShortEntryCond1[index] = AnalysisTools.Cross(LB, C, index);

            // The breakout happened within the last 2 bars
            var shortEntryCond2 = AnalysisTools.BarsSince(ShortEntryCond1, index) <= 2;

            // Mirrors the long side: the Low of the latest downside breakout bar becomes the level
            // that Close must cross below within 2 bars.
            if (shortEntryCond2 && PriceConfirmation == YesNo.Yes)
            {
                ShortEntryCond3_PCL[index] = AnalysisTools.ValueWhen(L, index, 1, i => ShortEntryCond1[i]);
            }


            // Close price then crosses below the low of the breakout bar
            var shortEntryCond3 = AnalysisTools.Cross(ShortEntryCond3_PCL, C, index);
            // Makes the same choice as the long side. Both branches are bool, so the bool overload
            // of If is picked and no numeric conversion takes place.
            ShortSetup[index] = If(PriceConfirmation == YesNo.No, ShortEntryCond1[index], shortEntryCond2 && shortEntryCond3);

            #endregion

        }

    }
}
