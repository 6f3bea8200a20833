/*
 * Detects five-bar fractal turns in the PPO histogram, using the values at index through index +
 * 4. A trough sets the long setup and a peak sets the short setup. It also splits the histogram
 * into two coloured series by comparing each bar with index + 1, and re-declares the base
 * histogram output in black. The setups pass through the inherited SDS choice into LongSignal and
 * ShortSignal, and SetBuySellTriggers is called last.
 */
#region Imported Types

using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;

#endregion

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem(
        "Percentage Price Oscillator Histogram Tops / Bottoms Reversal System",
        "{27B9C763-D524-409D-BE8F-D6B6F62FE789}",
        Format = "PPO Histogram Tops / Bottoms Reversal System\nPPO = %PPO%, Signal = %PPO_Signal%, Histogram = %PPO_Histogram%",
        IsOverlay = false,
        Description =
@"
Overview

This trading system uses the Percentage Price Oscillator (PPO) to generate trading signals.

Long Signal = PPO Histogram forms a 5-bar Trough Fractal formation (i.e. a lowest low value with 2 subsequent lower low values on each side of it). This formation can form while the PPO Histogram is above or below zero. If it forms while below zero, it may be considered a potential reversal signal; if forms while above zero it may be considered a potential continuation signal

Short Signal = PPO Histogram forms a 5-bar Peak Fractal formation (i.e. a highest high value with 2 subsequent lower high values on each side of it). This formation can form while the PPO Histogram is above or below zero. If it forms while above zero, it may be considered a potential reversal signal; if it forms while below zero it may be considered a potential continuation signal

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

")]
    public class PercentagePriceOscillatorHistogramTopsBottomsReversalSystem : PercentagePriceOscillatorHistogramBase
    {
        [Trigger("Long Signal")]
        [Alert("Long signal detected! PPO Histogram completed a trough fractal formation.", "others")]
        public override ITriggerDataSeries LongSignal { get; set; }

        [Trigger("Short Signal")]
        [Alert("Short signal detected! PPO Histogram completed a peak fractal formation.", "others")]
        public override ITriggerDataSeries ShortSignal { get; set; }

        // Same source series as the base property, so only the plot style changes; the up and down
        // series are drawn from the same values.
        [Output("PPO (Histogram)", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Black, GroupName = "Fr1")]
        public override IIndicatorDataSeries PPO_Histogram { get { return this.Indicator.PpoHistogram; } }

        // Filled only on bars where the histogram is at or above its value at index + 1; NaN
        // elsewhere, so nothing is plotted there.
        [Output("PPO (Blue Histogram)", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.OceanBlue, GroupName = "Fr1")]
        public IIndicatorDataSeries PPO_Histogram_Up { get; set; }

        [Output("PPO (Red Histogram)", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.DarkRed, GroupName = "Fr1")]
        public IIndicatorDataSeries PPO_Histogram_Down { get; set; }

        protected override void OnCalculate(int index)
        {
            // Ties go to the up series because it uses >= while the down series uses <. Each bar
            // with comparable values therefore lands in exactly one of the two; if either value is
            // NaN, both comparisons are false and both get NaN.
            PPO_Histogram_Up[index] = If(PPO_Histogram[index] >= PPO_Histogram[index + 1], PPO_Histogram[index], double.NaN);
            PPO_Histogram_Down[index] = If(PPO_Histogram[index] < PPO_Histogram[index + 1], PPO_Histogram[index], double.NaN);

            // Trough test with strict steps: index + 4 > index + 3 > index + 2 < index + 1 <
            // index. For example, values 0.4, 0.2, 0.1, 0.3, 0.5 at index through index + 4 pass,
            // and any equal neighbours fail.
            LongSetup[index] =
                PPO_Histogram[index] > PPO_Histogram[index + 1] &&
                PPO_Histogram[index + 1] > PPO_Histogram[index + 2] &&
                PPO_Histogram[index + 2] < PPO_Histogram[index + 3] &&
                PPO_Histogram[index + 3] < PPO_Histogram[index + 4];

            // Mirror of the trough: index + 2 is strictly above both neighbours on each side, with
            // strict steps outward, so 0.1, 0.3, 0.5, 0.2, 0.0 pass.
            ShortSetup[index] =
                PPO_Histogram[index] < PPO_Histogram[index + 1] &&
                PPO_Histogram[index + 1] < PPO_Histogram[index + 2] &&
                PPO_Histogram[index + 2] > PPO_Histogram[index + 3] &&
                PPO_Histogram[index + 3] > PPO_Histogram[index + 4];

            // With AlertForAll the setup passes straight through; any other method hands the setup
            // and the opposite setup to All.SignalRemove instead.
            LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));

            ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));

            // Runs only after both signal series for this index have been written.
            SetBuySellTriggers(index);
        }
    }
}
