/*
 * Extends the ADX base to also output ADXR, the average of the current ADX and an earlier ADX
 * value. It reuses the base computation for every bar.
 */
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Average Directional Movement Index Rating (ADXR)", "{854A5E13-AD5E-4F06-A678-945DB447EAD9}", Format = "ADXR (%Period%,%SmoothingPeriod%) = %ADXR%", IsOverlay = false, Description = "Average Directional Movement Index Rating (ADXR)\n\nOverview\n\nThe Average Directional Movement Index Rating (ADXR) indicator is an attempt to quantify the momentum change of the ADX indicator. It was developed by J. Welles Wilder and described in his book 'New Concepts in Technical Trading Systems', written in 1978. The ADXR is constructed adding the current ADX value and an ADX value n-Periods ago and then dividing that sum by two. This additional smoothing step causes the ADXR to be slightly less responsive to changes in the trend than the ADX. According to Wilder, this smoothing step was used to help compensate for the variance of excessive tops and bottoms.\n\nInterpretation\n\nThe ADXR is used in much the same way as the ADX; the higher the ADXR value the stronger the trend. Values above 40 indicate very strong trending while values below 20 indicate non-trending or ranging market conditions. \n\nWilder suggests using the ADXR (or ADX) as part of a system that includes the +DI and -DI indicators. (See the Directional Movement System indicator for additional details)\n\nImplementation\n\nUsers can define the DMI Periods and the ADX Smoothing Periods to allow for full customization of the ADXR indicator. Often times these values will be the set the same, but users are encouraged to experiment with a variety of their own combinations of values. A horizontal reference line is displayed at the +20 level.")]
    public class AverageDirectionalMovementIndexRatingIndicator : AverageDirectionalMovementIndexIndicatorBase
    {
        // This is the only output declared in this class; ADX here has no Output attribute, unlike
        // in the plain ADX indicator.
        [Output("ADXR", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Blue)]
        public IIndicatorDataSeries ADXR { get; set; }

        protected override void OnCalculate(int index)
        {
            // This call must run first, because it writes ADX[index] and the intermediate series
            // that the next line reads.
            base.OnCalculate(index);
            // The earlier ADX is taken through All.Ref at offset 1 - SmoothingPeriod. With
            // SmoothingPeriod 14 the offset is -13. With SmoothingPeriod 1 the offset is 0, so
            // ADXR equals ADX. Dividing by 2d keeps the average in floating point.
            ADXR[index] = (this.ADX[index] + All.Ref(ADX, index, 1 - SmoothingPeriod)) / 2d;
        }
    }
}
