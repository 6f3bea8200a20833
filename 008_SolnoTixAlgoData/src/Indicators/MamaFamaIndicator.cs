/*
 * Computes an adaptive moving average whose smoothing factor follows the measured cycle phase of
 * the price. Each bar passes a weighted four-bar smoothing of price through a chain of filters
 * (detrender, in-phase and quadrature parts, and their smoothed products). That chain estimates a
 * dominant period, clamped to 6 to 50, and a phase angle. The per-bar phase change sets alpha
 * between MinLimit and MaxLimit. With IsMama set to Yes the output is the adaptive average itself;
 * otherwise it is a slower line blended against the previous output.
 */
using System;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using Attribute = SolnoTix.Algo.Attributes;

namespace SolnoTix.Algo.Data.Indicators
{
    public class MamaFamaIndicator : Indicator
    {
        #region Variables

        private IDataSeries _price;

        #endregion

        #region Input Parameters

        [Attribute.Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice)]
        public DataSeriesType Price { get; set; }

        [Attribute.Parameter("Maximum Alpha Limit", ParameterType.Double, DefaultValue = 0.5)]
        public double MaxLimit { get; set; }

        [Attribute.Parameter("Minimum Alpha Limit", ParameterType.Double, DefaultValue = 0.05)]
        public double MinLimit { get; set; }

        [Attribute.Parameter("Is Mama", ParameterType.Enumeration, DefaultValue = YesNo.Yes)]
        public YesNo IsMama { get; set; }
        #endregion

        #region Output Parameters

        [Attribute.Output("MamaFama", Thickness = 1, Color = OutputColor.Red, Style = LineStyle.Solid)]
        public IIndicatorDataSeries MamaFama { get; set; }
        #endregion

        /// <summary>
        /// Filter state for each bar, read back at fixed offsets of 2 to 7 bars by the helpers
        /// below. All of it is written together at the end of OnCalculate.
        /// </summary>
        public IIndicatorDataSeries SmoothSeries { get; set; }
        public IIndicatorDataSeries DetrenderSeries { get; set; }
        public IIndicatorDataSeries PeriodSeries { get; set; }
        public IIndicatorDataSeries Q1Series { get; set; }
        public IIndicatorDataSeries I1Series { get; set; }
        public IIndicatorDataSeries Q2Series { get; set; }
        public IIndicatorDataSeries I2Series { get; set; }

        public IIndicatorDataSeries ReSeries { get; set; }
        public IIndicatorDataSeries ImSeries { get; set; }
        public IIndicatorDataSeries SmoothPeriodSeries { get; set; }
        public IIndicatorDataSeries PhaseSeries { get; set; }
        public IIndicatorDataSeries MamaSeries { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            // The weights 4, 3, 2 and 1 sum to 10, giving a weighted average of this and the three
            // earlier prices. Prices of 10, 11, 12 and 13, newest first, give (40+33+24+13)/10 =
            // 11.
            var smooth = (4 * _price[index] + 3 * _price[index + 1] + 2 * _price[index + 2] + _price[index + 3]) / 10;
            var detrender = CalcValue(index, smooth, SmoothSeries);

            var q1 = CalcValue(index, detrender, DetrenderSeries);
            // i1 is the detrender value stored four bars back. It is read as 0 while still NaN.
            var i1 = SafeValue(DetrenderSeries[index + 4]);
            var ji = CalcValue(index, i1, I1Series);
            var jq = CalcValue(index, q1, Q1Series);

            // The in-phase and quadrature parts are combined with the filtered copies of each
            // other, then smoothed with their own values from two bars back.
            var i2 = i1 - jq;
            var q2 = q1 + ji;
            i2 = SmoothValue(index, i2, I2Series);
            q2 = SmoothValue(index, q2, Q2Series);

            // Products with the values from two bars back give the parts from which the period
            // angle is taken.
            var re = i2*SafeValue(I2Series[index + 2]) + q2*SafeValue(Q2Series[index + 2]);
            var im = i2*SafeValue(Q2Series[index + 2]) - q2*SafeValue(I2Series[index + 2]);
            re = SmoothValue(index, re, ReSeries);
            im = SmoothValue(index, im, ImSeries);
            var period = 0.0;
            var safePeriod = SafeValue(PeriodSeries[index + 2]);
            // The arctangent is only taken when both parts are nonzero. Otherwise period stays 0,
            // and the clamps below raise it.
            if (im != 0 && re != 0)
            {
                // This is 2*180 divided by the angle in degrees: an angle of 18 degrees gives a
                // period of 20. A negative angle gives a negative period, which the clamps below
                // raise.
                period = 2 * 180 / RadianToDegree(Math.Atan(im / re));
            }

            // The order of the clamps matters. The new value is first kept within 0.67 to 1.5
            // times the period stored two bars back, and then the fixed range 6 to 50 overrides
            // that. A stored 40 and a new estimate of 70 becomes 60, then 50.
            if (period > 1.5 * safePeriod)
            {
                period = 1.5 * safePeriod;
            }
            if (period < 0.67 * safePeriod)
            {
                period = 0.67 * safePeriod;
            }
            if (period < 6)
            {
                period = 6;
            }
            if (period > 50)
            {
                period = 50;
            }
            period = SmoothValue(index, period, PeriodSeries);
            var sp = 0.33 * period + 0.67 * SafeValue(SmoothPeriodSeries[index + 2]);

            var phase = i1 == 0 ? 0 : RadianToDegree(Math.Atan(q1 / i1));
            // This is the phase stored two bars back minus the current phase. Any value below 1,
            // negative ones included, is raised to 1, which caps alpha at MaxLimit.
            var deltaPhase = SafeValue(PhaseSeries[index + 2]) - phase;
            if (deltaPhase < 1)
            {
                deltaPhase = 1;
            }

            // With MaxLimit 0.5 and a phase change of 10, alpha is 0.05, equal to the default
            // MinLimit. Larger changes are held at MinLimit.
            var alpha = MaxLimit / deltaPhase;
            if (alpha < MinLimit)
            {
                alpha = MinLimit;
            }

            var maPeriod = (IsMama == YesNo.Yes) ? 8 : 13;
            // When there is no previous output, a simple average of price over 8 or 13 bars seeds
            // it. If that is also NaN, the bar's output stays NaN and the early return skips
            // storing any state for this bar.
            var prev = MamaFama[index + 1];
            if (Double.IsNaN(prev))
            {
                prev = Indicators.Mov(index, _price, maPeriod, MovingAverageType.Simple);
                if (Double.IsNaN(prev))
                {
                    MamaFama[index] = prev;
                    return;
                }
            }

            var prevMama = MamaSeries[index + 1];
            if (Double.IsNaN(prevMama))
            {
                prevMama = prev;
            }
            var curMama = alpha*_price[index] + (1 - alpha)*prevMama;
            // The branch for other than Yes blends curMama with the previous output using half of
            // alpha, so with alpha 0.2 it moves 10% of the way toward curMama.
            MamaFama[index] = (IsMama == YesNo.Yes) ? curMama : 0.5*alpha*curMama + (1 - 0.5*alpha)*prev;

            // State is stored only after the output. Every state read above uses earlier bars,
            // so no value from this bar is needed earlier.
            MamaSeries[index] = curMama;
            SmoothSeries[index] = smooth;
            DetrenderSeries[index] = detrender;
            PeriodSeries[index] = period;
            Q1Series[index] = q1;
            I1Series[index] = i1;
            Q2Series[index] = q2;
            I2Series[index] = i2;
            ReSeries[index] = re;
            ImSeries[index] = im;
            SmoothPeriodSeries[index] = sp;
            PhaseSeries[index] = phase;
        }

        /// <summary>
        /// Converts radians to degrees, which the period and phase steps work in.
        /// </summary>
        private static double RadianToDegree(double angle)
        {
            return (angle * (180.0 / Math.PI));
        }

        /// <summary>
        /// Maps NaN to 0 so that unset history adds nothing to the filter sums.
        /// </summary>
        private static double SafeValue(double value)
        {
            return (double.IsNaN(value) ? 0.0 : value);
        }

        /// <summary>
        /// Returns 20% of the new value plus 80% of the series value two bars back, not one. A new
        /// value of 10 with a stored 5 gives 6.
        /// </summary>
        private static double SmoothValue(int index, double curValue, IDataSeries series)
        {
            return 0.2 * curValue + 0.8 * SafeValue(series[index + 2]);
        }

        /// <summary>
        /// Filters the current value together with the stored values 3, 5 and 7 bars back, using
        /// weights 0.0962 and 0.5769. The result is scaled by a factor that grows with the period
        /// stored two bars back; while that period reads as 0, the factor is 0.54.
        /// </summary>
        private double CalcValue(int index, double curValue, IDataSeries series)
        {
            return (0.0962 * curValue + 0.5769 * SafeValue(series[index + 3]) -
                      0.5769 * SafeValue(series[index + 5]) - 0.0962 * SafeValue(series[index + 7])) *
                     (0.075 * SafeValue(PeriodSeries[index + 2]) + 0.54);
        }
    }
}
