/*
 * Turns the three alligator lines from the base class into two histograms. The up bars are the
 * absolute gap between Teeth and Jaw, and the down bars are the negated absolute gap between Teeth
 * and Lip. Each side also has a red series that keeps the bar only when it is narrower than the
 * value at offset -1 and is NaN otherwise. The red series therefore carry a subset of the green
 * values.
 */
namespace SolnoTix.Algo.Indicators
{
    using System;
    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Interfaces;

    /// <summary>
    /// Chaos Gator Oscillator
    /// 
    /// The Gator Oscillator represents the divergence or convergence of the 3 moving averages (following the Chaos Alligator)
    /// </summary>
    [LevelLine(0, Style=LineStyle.Dot, Color=OutputColor.Black)]
    [Indicator(
        "Chaos Gator Oscillator",
        "{2FC5C0C8-996F-45E9-8815-B338752298C8}",
        IsOverlay = false,
        Format = "Chaos Gator Osc. (%PriceType%,%PriceType%,%PriceType%,%JawPeriod%)\nGatorUp-Green = %GatorUpGreen%, GatorUp-Red = %GatorUpRed%\nGatorDown-Green = %GatorDownGreen%, GatorDown-Red = %GatorDownRed%",
        Description = @"Chaos Gator Oscillator

Overview

The Chaos Gator Oscillator is discussed by Bill M. Williams, PhD in his 'Trading Chaos' book(s).

Interpretation

Bill Williams' 'Trading Chaos' book(s) describe some basic (and advanced) concepts for trading using the Chaos Gator Oscillator as part of a larger, more inclusive Chaos-based trading methodology. 

For a full, detailed description of Bill Williams' Chaos trading methods, please refer to:

'Trading Chaos: Applying Expert Techniques to Maximize Your Profits' by Bill M. Williams, PhD (1995)

'New Trading Dimensions: How to Profit from Chaos in Stocks, Bonds, and Commodities' by Bill M. Williams, PhD (1998)

'Trading Chaos: Maximize Profits with Proven Technical Techniques' by Bill M. Williams, PhD (2004)")]
    public class ChaosGatorOscillatorIndicator : ChaosGatorIndicatorBase
    {
        /// <summary>
        /// The upper bars are the distance between Teeth and Jaw; the lower bars are the negated
        /// distance between Teeth and Lip.
        /// </summary>
        [Output("Gator Up - Green", Style = LineStyle.Histogram, Thickness = 2, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries GatorUpGreen { get; set; }

        /// <summary>
        /// Holds GatorUpGreen only where it is strictly below its offset -1 value.
        /// </summary>
        [Output("Gator Up - Red", Style = LineStyle.Histogram, Thickness = 2, Color = OutputColor.Red)]
        public IIndicatorDataSeries GatorUpRed { get; set; }

        [Output("Gator Down - Green", Style = LineStyle.Histogram, Thickness = 2, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries GatorDownGreen { get; set; }

        /// <summary>
        /// Holds GatorDownGreen only where it is strictly above its offset -1 value, meaning the
        /// negative bar is shorter.
        /// </summary>
        [Output("Gator Down - Red", Style = LineStyle.Histogram, Thickness = 2, Color = OutputColor.Red)]
        public IIndicatorDataSeries GatorDownRed { get; set; }

        protected override void OnCalculate(int index)
        {
            // Must run first so that Lip, Teeth and Jaw are written. The entries read below at
            // index are the ones the base stored while calculating index plus each line's shift.
            base.OnCalculate(index);

            // Teeth 100.5 and Jaw 100.0 give 0.5; Math.Abs makes the order of the two lines
            // irrelevant.
            GatorUpGreen[index] = Math.Abs(Teeth[index] - Jaw[index]);
            GatorUpRed[index] = GatorUpGreen[index] < All.Ref(GatorUpGreen, index, -1) ? GatorUpGreen[index] : double.NaN;
            // Teeth 100.5 and Lip 101.0 give -0.5, so down bars are never positive.
            GatorDownGreen[index] = -Math.Abs(Teeth[index] - Lip[index]);
            // For example, -0.5 > -0.8 keeps the red bar, since a magnitude of 0.5 is smaller than
            // 0.8.
            GatorDownRed[index] = GatorDownGreen[index] > All.Ref(GatorDownGreen, index, -1) ? GatorDownGreen[index] : double.NaN;
        }
    }
}
