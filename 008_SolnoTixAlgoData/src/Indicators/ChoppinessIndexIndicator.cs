/*
 * Computes the Choppiness Index on a 0 to 100 scale. It divides the sum of per-bar true ranges
 * over Period bars by the distance between the highest high and lowest low of that window, takes
 * the base-10 log, and scales it by the log of Period. A child ATR indicator supplies the true
 * ranges, and OnInitialize also caches the constant denominator.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using System;

namespace SolnoTix.Algo.Data.Indicators
{
    // The two level lines at 61.8 and 38.2 are drawing aids only; the calculation never reads
    // them.
    [Indicator("Choppiness Index", "{A65BC1B3-23D4-483A-A716-78F88D3F91D1}",
        Format = "Choppiness Index (%Period%) = %ChopIndex%",
        IsOverlay = false,
        Description =
            "\nChoppiness Index\n"+
            "\n"+
            "Overview\n"+
            "\n"+
            "Developed by E.W. Dreiss, the Choppiness Index was designed to be a simple yet practical way to help a trader determine if the market prices are trending or consolidating. It is similar to the ADX (which is also designed to evaluate the strength of a trend and determine if the market is trending or consolidating), however, Dreiss considers the Choppiness Index the superior of the two indicators.\n"+
            "\n"+
            "The Choppiness Index uses a scale between 0 and 100. It also typically uses upper and lower bands at 61.8 and 38.2 respectively. The Choppiness Index is constructed by first calculating the true range for each period and summing those values over n-periods. Second, it calculates the highest high value and lowest low value over n-periods and calculates their difference. Third, it divides the sum of the true ranges and calculates the base-10 logarithm of the value. Finally, it divides this value by the base-10 logarithm of n-periods and multiplies the results by 100.\n"+
            "\n"+
            "Interpretation\n"+
            "\n"+
            "The Choppiness Index does not determine in which direction the market is moving. Its basic premise is that the more heavily the market is trending over the last n-periods the closer to zero the Choppiness Index will be and the more heavily the market is consolidating (i.e. moving sideways or becoming \"choppy\") over the last n-periods the closer to 100 the Choppiness Index will be.\n"+
            "\n"+
            "Choppiness Index values above 61.8 indicate that the market is likely “choppy” (i.e. moving sideways and consolidating). Higher values typically occur during/after a strong consolidation phase. Higher values could also be interpreted as a warning sign of potential upcoming breakouts after significant consolidation has occurred.\n"+
            "\n"+
            "Choppiness Index values below 38.2 indicate that the market is likely trending. Lower values typically occur during/after a strong trending phase. Lower values could also be interpreted as a warning sign of potential upcoming consolidation and choppiness after a strong trend phase has occurred.\t\t\n")]
    [LevelLine(61.8, Color = OutputColor.Red, Style = LineStyle.Dot)]
    [LevelLine(38.2, Color = OutputColor.Red, Style = LineStyle.Dot)]    
    public class ChoppinessIndexIndicator : Indicator
    {
        #region Private Variables

        // Configured with a one-bar simple average, so each ATR value is a single bar's true range
        // and summing it gives the raw true-range total for the window.
        private AverageTrueRangeIndicator _atrIndicator;
        private IDataSeries _h;
        private IDataSeries _l;
        // log10(Period) depends only on the parameter, so it is computed once at initialisation
        // instead of on every bar.
        private double _log10Period;

        #endregion

        #region Properties

        /// <summary>
        /// Property that holds the Period.
        /// </summary>
        [Parameter("Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        /// <summary>
        /// Property that holds the ChoppinessIndex.
        /// </summary>
        [Output("CI", Style = LineStyle.Solid, Color = OutputColor.Blue, Thickness = 2)]
        public IIndicatorDataSeries ChopIndex { get; set; }

        #endregion

        protected override void OnInitialize()
        {
            // The child indicator is created through CreateIndicator with a configuration
            // callback, which sets its parameters before it calculates.
            _atrIndicator = CreateIndicator<AverageTrueRangeIndicator>(e =>
            {
                e.Period = 1;
                e.SmoothingType = SmoothingType.SimpleMovingAverage;
            });

            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
            // This uses Period as it stands at initialisation; later changes to Period would not
            // reach this cached value.
            _log10Period = Math.Log10(Period);
        }

        protected override void OnCalculate(int index)
        {
            // Worked example with Period 14: true ranges summing to 28 over a high-low span of 8
            // give log10(3.5) ≈ 0.544, divided by log10(14) ≈ 1.146, times 100 ≈ 47.5. A
            // true-range sum equal to the span gives 0. A sum of Period times the span gives 100.
            ChopIndex[index] =
                (Math.Log10(
                                All.Sum(_atrIndicator.ATR, index, Period, true)/
                                (All.HHV(_h, index, Period) - All.LLV(_l, index, Period))) /
                            _log10Period) * 100;
        }
    }
}
