using System;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// MESA Adaptive Moving Average
    /// </summary>
    public class MamaFamaIndicator : Indicator
    {
        private IDataSeries _price;

        /// <summary>
        /// The Price series the calculation will based on
        /// </summary>
        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice)]
        public DataSeriesType Price { get; set; }

        /// <summary>
        /// Maximum Alpha Level
        /// </summary>
        [Parameter("Maximum Alpha Limit", ParameterType.Double, DefaultValue = 0.5)]
        public double MaxLimit { get; set; }

        /// <summary>
        /// Minimum Alpha Level
        /// </summary>
        [Parameter("Minimum Alpha Limit", ParameterType.Double, DefaultValue = 0.05)]
        public double MinLimit { get; set; }

        [Parameter("Is Mama", ParameterType.Enumeration, DefaultValue = YesNo.Yes)]
        public YesNo IsMama { get; set; }

        /// <summary>
        /// MESA Adaptive Moving Average
        /// </summary>   
        [Output("MamaFama", Color = OutputColor.Red, Thickness = 1, Style = LineStyle.Solid)]
        public IIndicatorDataSeries MamaFama { get; set;}

        /// <summary>
        /// Smoothed Data for the Dominant Cycle Period
        /// </summary>
        public IIndicatorDataSeries SmoothSeries { get; set; }

        /// <summary>
        /// Detrended Data for Dominant Cycle Period
        /// </summary>
        public IIndicatorDataSeries DetrenderSeries { get; set; }

        /// <summary>
        /// Instantaneous Dominant Cycle Period
        /// </summary>
        public IIndicatorDataSeries PeriodSeries { get; set; }

        /// <summary>
        /// InPhase Q-Value for Dominant Cycle Period
        /// </summary>
        public IIndicatorDataSeries Q1Series { get; set; }

        /// <summary>
        /// In Phase I-Value for Dominant Cycle Period
        /// </summary>
        public IIndicatorDataSeries I1Series { get; set; }

        /// <summary>
        /// Rotated Quadrature Phase Q-Value for Dominant Cycle Period
        /// </summary>
        public IIndicatorDataSeries Q2Series { get; set; }

        /// <summary>
        /// Rotated Quadrature Phase I-Value for Dominant Cycle Period
        /// </summary>
        public IIndicatorDataSeries I2Series { get; set; }

        /// <summary>
        /// Smoothed Real Part for the Current Cycle
        /// </summary>
        public IIndicatorDataSeries ReSeries { get; set; }

        /// <summary>
        /// Smoothed Imagnary Part for the Current Cycle
        /// </summary>
        public IIndicatorDataSeries ImSeries { get; set; }

        /// <summary>
        /// Smoothed Period of the Dominant Cycle
        /// </summary>
        public IIndicatorDataSeries SmoothPeriodSeries { get; set; }

        /// <summary>
        /// Phase Angle of the Current Cycle
        /// </summary>
        public IIndicatorDataSeries PhaseSeries { get; set; }

        /// <summary>
        /// MESA Adaptive Moving Average values used by the following average
        /// </summary>
        public IIndicatorDataSeries MamaSeries { get; set; }

        /// <summary>
        /// Resolves the chosen price type into a series once, so every bar reads from the same
        /// series.
        /// </summary>
        protected override void OnInitialize()
        {
            _price = CreateSeries(Price);
        }

        /// <summary>
        /// Indexing runs backwards: index + n is the bar n steps older. Each bar reads intermediate
        /// series at older offsets, so those bars must already hold values; where they don't,
        /// SafeValue treats NaN as 0.
        /// </summary>
        protected override void OnCalculate(int index)
        {
            // Weighted 4-3-2-1 smoothing of the last four prices, divided by the weight total of
            // 10. For prices 10, 10, 10 and 10 the result is 10.
            double smoothValue = (4 * _price[index] + 3 * _price[index + 1] + 2 * _price[index + 2] + _price[index + 3]) / 10;
            // The detrender is filtered from the smoothed prices, and q1 is filtered again from
            // the detrender. Both passes scale by the previous period, which is 0 before any bar
            // is stored.
            double detrender = CalcValue(index, smoothValue, SmoothSeries);
            double q1 = CalcValue(index, detrender, DetrenderSeries);

            // Reads the detrender from four bars back; a missing value counts as 0.
            double cR = SafeValue(DetrenderSeries[index + 4]);
            double i1 = CalcValue(index, cR, I1Series);
            double jQ = CalcValue(index, q1, Q1Series);

            double deltaPhase = cR - jQ;
            double jI = q1 + i1;

            // The I2Series and Q2Series values are smoothed here before being stored at the end of
            // the method.
            deltaPhase = SmoothValue(index, deltaPhase, I2Series);
            jI = SmoothValue(index, jI, Q2Series);

            // Mixes the current pair with the pair stored two bars back in I2Series and Q2Series.
            // These are the same series that were smoothed just above, read at an older offset.
            double cRe = deltaPhase * SafeValue(I2Series[index + 2]) + jI * SafeValue(Q2Series[index + 2]);
            double cIm = deltaPhase * SafeValue(Q2Series[index + 2]) - jI * SafeValue(I2Series[index + 2]);

            cRe = SmoothValue(index, cRe, ReSeries);
            cIm = SmoothValue(index, cIm, ImSeries);

            double period = 0;
            double safePeriod = SafeValue(PeriodSeries[index + 2]);

            // Atan is only taken when both parts are nonzero, which avoids dividing by zero.
            // Otherwise the period starts at 0 and the clamps below raise it.
            if (cIm != 0 && cRe != 0)
            {
                period = 360 / RadianToDegree(Math.Atan(cIm / cRe));
            }
            // The clamp order matters. The relative limits (0.67x to 1.5x the period from two bars
            // back) apply first, then the absolute range of 6 to 50 overrides them. With a
            // previous period of 0, the relative limits force 0, and the final result is 6.
            if (period > 1.5 * safePeriod)
            {
                period = 1.50 * safePeriod;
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
            // The clamped period is smoothed before it is stored. PeriodSeries feeds CalcValue on
            // later bars.
            period = SmoothValue(index, period, PeriodSeries);

            double smoothPeriod = (0.33 * period + 0.67 * SafeValue(SmoothPeriodSeries[index + 2]));

            // When cR is 0 the phase is forced to 0, which avoids a division by zero inside Atan.
            double phase = cR == 0 ? 0 : RadianToDegree(Math.Atan(q1 / cR));

            double dPhase = SafeValue(PhaseSeries[index + 2]) - phase;

            // dPhase has a floor of 1, so alpha never goes above MaxLimit. For example, dPhase 10
            // and MaxLimit 0.5 give alpha 0.05.
            if (dPhase < 1)
            {
                dPhase = 1;
            }

            double alpha = MaxLimit / dPhase;
            if (alpha < MinLimit)
            {
                alpha = MinLimit;
            }

            // The seed average uses 8 bars for the MAMA output and 13 for the following average.
            int maPeriod = IsMama == YesNo.Yes ? 8 : 13;

            // With no previous output, the seed comes from a simple average. If that is still NaN,
            // the bar is written as NaN and returns early, so none of the intermediate series are
            // stored for that bar.
            double pMam = MamaFama[index + 1];
            if (double.IsNaN(pMam))
            {
                pMam = Indicators.Mov(index, _price, maPeriod, MovingAverageType.Simple);
                if (double.IsNaN(pMam))
                {
                    MamaFama[index] = pMam;
                    return;
                }
            }

            double pMama = IsMama == YesNo.Yes ? pMam : MamaSeries[index + 1];
            if (double.IsNaN(pMama))
            {
                pMama = pMam;
            }

            double mama = alpha * _price[index] + (1 - alpha) * pMama;
            // The following-average output blends with half of alpha, which makes it a slower line
            // than MAMA.
            MamaFama[index] = IsMama == YesNo.Yes ? mama : 0.5 * alpha * mama + (1 - 0.5 * alpha) * pMam;

            // Intermediate values are stored only after the output is written. Bars that returned
            // early above keep NaN in these series, which later reads treat as 0.
            MamaSeries[index] = mama;
            SmoothSeries[index] = smoothValue;
            DetrenderSeries[index] = detrender;
            PeriodSeries[index] = period;
            Q1Series[index] = q1;
            I1Series[index] = cR;
            Q2Series[index] = jI;
            I2Series[index] = deltaPhase;
            ReSeries[index] = cRe;
            ImSeries[index] = cIm;
            SmoothPeriodSeries[index] = smoothPeriod;
            PhaseSeries[index] = phase;
        }

        private static double RadianToDegree(double angle)
        {
            return angle * (180.0 / Math.PI);    //rad2Deg conversion
        }

        /// <summary>
        /// Treats NaN, which marks an empty or uncomputed bar, as 0.
        /// </summary>
        private static double SafeValue(double value)
        {
            return double.IsNaN(value) ? 0 : value;
        }

        private double SmoothValue(int index, double curValue, IDataSeries series)
        {
            return 0.2 * curValue + 0.8 * SafeValue(series[index + 2]);
        }

        /// <summary>
        /// Four-tap filter over bars 3, 5 and 7 back, scaled by 0.075 times the previous period
        /// plus 0.54. With a period of 0, the scale is 0.54.
        /// </summary>
        private double CalcValue(int index, double curValue, IDataSeries series)
        {
            return (0.0962 * curValue + 0.5769 * SafeValue(series[index + 3]) - 0.5769 * SafeValue(series[index + 5]) - 0.0962 * SafeValue(series[index + 7])) *
                    (0.075 * SafeValue(PeriodSeries[index + 2]) + 0.54);
        }
    }
}
