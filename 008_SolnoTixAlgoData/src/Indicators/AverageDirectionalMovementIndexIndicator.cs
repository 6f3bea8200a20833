/*
 * Computes Wilder's ADX bar by bar from high, low and close prices. The base class does all the
 * work. Each OnCalculate writes true range, plus and minus directional movement and the normalized
 * DI difference into intermediate series, then smooths them with All.Wilders. All.Wilders reads
 * those series as history, so each one must be written before it is smoothed. The derived class
 * only re-declares ADX so it can carry the Output attribute.
 */
using System;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Average Directional Movement Index (ADX)", "{D3A37CD3-81C9-4E34-986B-6E7DF0904BFF}", Format = "ADX (%Period%,%SmoothingPeriod%) = %ADX%", IsOverlay = false, Description = "Average Directional Movement Index (ADX)\n\nOverview\n\nThe Average Directional Movement Index (ADX) is a momentum indicator developed by J. Welles Wilder and described in his book 'New Concepts in Technical Trading Systems', written in 1978. The ADX is constructed from two other Wilders' indicators: the Positive Directional indicator (+DI) and the Negative Directional Indicator (-DI). The +DI and -DI indicators are commonly referred to as the Directional Movement Index. Combining the +/-DI and applying a All.Wilders() smoothing filter results in the final ADX value.\n\nInterpretation\n\nThe ADX's main purpose is to measure the strength of market trends on a 0-100 scale; the higher the ADX value the stronger the trend. It should be noted that while the direction of price is important to the ADX's calculation, the ADX itself is not a directional indicator. Values above 40 indicate very strong trending while values below 20 indicate non-trending or ranging market conditions. \n\nTraders typically use the ADX as a filter along with other indicators to create a more concrete trading methodology. Many traders view ADX turning up from below 20 as an early signal of a new emerging trend while, conversely, a declining ADX turning down from above 40 as deterioration of the current trend. Wilder suggests using the ADX as part of a system that includes the +DI and -DI indicators. (See the Directional Movement System indicator for additional details)\n\nImplementation\n\nUsers can define the DMI Periods and the ADX Smoothing Periods to allow for full customization of the ADX indicator. Often times these values will be the set the same, but users are encouraged to experiment with a variety of their own combinations of values. A horizontal reference line is displayed at the +20 level.")]
    public class AverageDirectionalMovementIndexIndicator : AverageDirectionalMovementIndexIndicatorBase
    {
        [Output("(ADX)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.OrangeRed)]
        public override IIndicatorDataSeries ADX { get; set; }
    }

    [LevelLine(20, Style = LineStyle.Dot, Color = OutputColor.Red)]
    public class AverageDirectionalMovementIndexIndicatorBase : Indicator
    {
        IDataSeries _h;
        IDataSeries _l;
        IDataSeries _c;
        [Parameter("DX Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 100)]
        public int Period { get; set; }
        [Parameter("ADX/ADXR Smoothing Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 100)]
        public int SmoothingPeriod { get; set; }
        /// <summary>
        /// Virtual so that a derived class can override it and attach its own Output attribute; the
        /// base computation writes through whichever property is in effect.
        /// </summary>
        public virtual IIndicatorDataSeries ADX { get; set; }
        /// <summary>
        /// Tr, PlusDm, MinusDm and Dif carry no Output attribute; they hold per-bar values that the
        /// Wilders smoothing reads back.
        /// </summary>
        public IIndicatorDataSeries Tr { get; set; }
        public IIndicatorDataSeries PlusDm { get; set; }
        public IIndicatorDataSeries MinusDm { get; set; }
        public IIndicatorDataSeries Dif { get; set; }
        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
            _c = CreateSeries(DataSeriesType.Close);
        }
        protected override void OnCalculate(int index)
        {
            // True high and low widen the bar to include the previous close, so a gap counts
            // toward range. A previous close of 10 with high 12 and low 11 gives 12 - 10 = 2.
            var hd = All.Ref(_c, index, -1) > _h[index] ? All.Ref(_c, index, -1) : _h[index];
            var ld = All.Ref(_c, index, -1) < _l[index] ? All.Ref(_c, index, -1) : _l[index];
            Tr[index] = hd - ld;
            // Plus movement is the rise in the high when the low did not fall, or when both
            // expanded and the rise was larger. When the rise and the drop are equal, both plus
            // and minus movement are 0.
            PlusDm[index] = _h[index] > All.Ref(_h, index, -1) && _l[index] >= All.Ref(_l, index, -1)
                ? _h[index] - All.Ref(_h, index, -1)
                : _h[index] > All.Ref(_h, index, -1) && _l[index] < All.Ref(_l, index, -1) && (_h[index] - All.Ref(_h, index, -1)) > (All.Ref(_l, index, -1) - _l[index])
                ? _h[index] - All.Ref(_h, index, -1)
                : 0;
            // Mirror of the plus rule: the drop in the low counts when the high did not rise, or
            // when both expanded and the drop was larger.
            MinusDm[index] = _l[index] < All.Ref(_l, index, -1) && _h[index] <= All.Ref(_h, index, -1)
                ? All.Ref(_l, index, -1) - _l[index]
                : _h[index] > All.Ref(_h, index, -1) && _l[index] < All.Ref(_l, index, -1) && (_h[index] - All.Ref(_h, index, -1)) < (All.Ref(_l, index, -1) - _l[index])
                ? All.Ref(_l, index, -1) - _l[index]
                : 0;
            // +DI and -DI share the same smoothed true range as their denominator, so each is a
            // percent of the average range.
            var PlusDI = All.Div(100 * All.Wilders(index, PlusDm, Period), All.Wilders(index, Tr, Period));
            var MinusDI = All.Div(100 * All.Wilders(index, MinusDm, Period), All.Wilders(index, Tr, Period));
            var n = Math.Abs(PlusDI - MinusDI);
            var d = (PlusDI + MinusDI);
            // Dif stays a 0 to 1 ratio: +DI 30 and -DI 10 give 20 / 40 = 0.5. The factor of 100 is
            // applied only after smoothing, on the next line.
            Dif[index] = All.Div(n, d);
            ADX[index] = 100 * All.Wilders(index, Dif, SmoothingPeriod);
        }
    }
}
