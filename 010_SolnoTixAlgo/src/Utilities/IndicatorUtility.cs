/*
 * Computes indicator values for one bar, with each window starting at barIndex and running period
 * bars toward larger, earlier indices. Mov checks the period and data, then dispatches to a
 * weighted, exponential or triangular average; StdDev, Wilders, CCI and the band methods build on
 * it. All linear regression results come from one least-squares pass. Overloads taking an
 * IIndicatorDataSeries write into it and read its value at barIndex + 1, so bars must be processed
 * from older to newer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Utilities
{
    public class IndicatorUtility : IIndicatorUtility
    {
        /// <summary>
        /// Within this class it is used only by CMO, to divide the move sums.
        /// </summary>
        private readonly IMathUtility _mathUtility;

        public IndicatorUtility(IMathUtility mathUtility)
        {
            _mathUtility = mathUtility;
        }

        public double LinRegSlope(int barIndex, IDataSeries series, int period)
        {
            return LinRegSlopeImpl(barIndex, series, period, LinearRegressionType.Slope);
        }

        /// <summary>
        /// Takes the previous value from the same series at barIndex + 1 and uses R squared over
        /// period as the base, or 0 when R squared is NaN. r2Scale is passed as alpha, so an R
        /// squared of 0 returns the previous value unchanged.
        /// </summary>
        public double VIDYA(int barIndex, IDataSeries series, double r2Scale, int period)
        {
            double value = series[barIndex + 1];
            double r2 = LinReq(barIndex, series, period, LinearRegressionType.RSquared);
            r2 = Double.IsNaN(r2) ? 0 : r2;
            return VIDYA(r2, series[barIndex], value, r2Scale);
        }

        public double VIDYA(double baseValue, double price, double previousValue, int period)
        {
            double alpha = 2.0 / (period + 1);
            return VIDYA(baseValue, price, previousValue, alpha);
        }

        /// <summary>
        /// Exponential smoothing with factor alpha times baseValue: alpha 0.2, base 0.5, price 10
        /// and previous 20 give 0.1 * 10 + 0.9 * 20 = 19.
        /// </summary>
        public double VIDYA(double baseValue, double price, double previousValue, double alpha)
        {
            return alpha * baseValue * price + (1 - alpha * baseValue) * previousValue;
        }

        public double LinReg(int barIndex, IDataSeries series, int period)
        {
            return LinRegSlopeImpl(barIndex, series, period, LinearRegressionType.Default);
        }

        public double LinReq(int barIndex, IDataSeries series, int period, LinearRegressionType type)
        {
            return LinRegSlopeImpl(barIndex, series, period, type);
        }

        /// <summary>
        /// Fits least squares over period values from barIndex, with x = barIndex + 1 at barIndex
        /// and one less per earlier bar, so x grows with time; any NaN gives NaN. Values 3, 2, 1
        /// from barIndex 0 get x of 1, 0, -1, giving slope 1 and a Default result of 3, the fitted
        /// value at the newest bar.
        /// </summary>
        private static double LinRegSlopeImpl(int barIndex, IDataSeries series, int period, LinearRegressionType type)
        {
            if (period < 1)
                return Double.NaN;

            int x;
            int barsCountTop = barIndex + 1;

            // предварительные вычисления
            double sumXy = 0;
            double sumX = 0;
            double sumY = 0;
            double sumXx = 0;
            double sumYy = 0;

            var values = series.ToEnumerable(barIndex, period).ToArray();
            for (var i = 0; i < values.Length; i++)
            {
                double data = values[i];
                if (Double.IsNaN(data))
                    return Double.NaN;

                x = barsCountTop - i;

                // вычисления сумм
                sumXy = sumXy + x * data;
                sumX = sumX + x;
                sumY = sumY + data;
                sumXx = sumXx + x * x;
                sumYy = sumYy + data * data;
            }

            // A period of 1 makes this 0 and so returns NaN.
            double divider = period * sumXx - sumX * sumX;
            if (divider.Equal(0).ToBool())
                return Double.NaN;

            // расчет коэффициентов
            double slope = (period * sumXy - sumX * sumY) / divider;

            if (type == LinearRegressionType.Slope)
                return slope;
            if (type == LinearRegressionType.Default)
                return (sumY - slope * sumX) / period + barsCountTop * slope;

            if (type == LinearRegressionType.Intercept || type == LinearRegressionType.Forecast)
            {
                // Takes the mean of the values minus slope times the whole part of period / 2;
                // Forecast adds period times slope to this.
                double linearRegressionValue = 1.0 / period * sumY - (int)(period / 2.0) * slope;
                if (type == LinearRegressionType.Forecast)
                    return period * slope + linearRegressionValue;
                return linearRegressionValue;
            }

            if (type == LinearRegressionType.RSquared)
            {
                // Computes R squared as the squared correlation of x and values; it is NaN when
                // the covariance or either variance is 0.
                double numenator = sumXy - sumX * sumY / period;
                double denomX = sumXx - sumX * sumX / period;
                double denomY = sumYy - sumY * sumY / period;
                if (numenator * numenator != 0 && denomX * denomY != 0)
                {
                    return numenator * numenator / (denomX * denomY);
                }
            }
            return Double.NaN;
        }

        /// <summary>
        /// Compares with the value period bars back: 110 now and 100 then give 10 in Points mode
        /// and 10 percent in any other mode.
        /// </summary>
        public double Roc(int barIndex, IDataSeries series, int period, RocMode mode)
        {
            if (period < 1)
                return Double.NaN;

            double previousValue = series[barIndex + period];
            double deltaValue = series[barIndex] - previousValue;
            return mode != RocMode.Points
                ? deltaValue / previousValue * 100
                : deltaValue;
        }

        /// <summary>
        /// Takes the population deviation around the average of the chosen type. A period below 1
        /// throws, fewer than 2 values give 0, and a NaN average gives NaN.
        /// </summary>
        public double StdDev(int barIndex, IDataSeries series, int period, MovingAverageType maType = MovingAverageType.Simple)
        {
            if (period < 1)
                throw new ArgumentOutOfRangeException("period");

            if (series.Count < 2)
                return 0.0;

            double devPeriodNormalized = 0;
            double maValue = Mov(barIndex, series, period, maType);
            if (Double.IsNaN(maValue))
                return Double.NaN;

            for (var i = 0; i < period; i++)
            {
                devPeriodNormalized += Math.Pow(series[barIndex + i] - maValue, 2);
            }
            return Math.Sqrt(devPeriodNormalized / period);
        }

        /// <summary>
        /// A period below 1 throws, and a window rejected by HasEnoughData gives NaN before any
        /// averaging.
        /// </summary>
        public double Mov(int barIndex, IDataSeries series, int period, MovingAverageType type)
        {
            if (period < 1)
                throw new ArgumentOutOfRangeException("period");

            if (!series.HasEnoughData(barIndex, period))
                return Double.NaN;

            switch (type)
            {
                case MovingAverageType.Simple:
                    return CommonWeightedMa(barIndex, series, period, i => 1);
                case MovingAverageType.Weighted:
                    // Weights fall from period at barIndex to 1 at the oldest bar, so period 3
                    // uses 3, 2, 1.
                    return CommonWeightedMa(barIndex, series, period, i => period - i);
                case MovingAverageType.Exponential:
                    return ExponentialMa(barIndex, series, period);
                case MovingAverageType.SineWeighted:
                    return CommonWeightedMa(barIndex, series, period, i => Math.Sin((i + 1) * Math.PI / 6));
                case MovingAverageType.Triangular:
                    return TriangularMa(barIndex, series, period);
                case MovingAverageType.EndPoint:
                    // Weight is 2 * period - 1 - 3i, so period 3 gives 5, 2 and -1.
                    return CommonWeightedMa(barIndex, series, period, i => (2 * period) - (1 + (i * 3)));
                default:
                    return Double.NaN;
            }
        }

        public double Wilders(int barIndex, IDataSeries series, int period)
        {
            // An exponential average over 2 * period - 1 bars has alpha 2 / (2 * period) = 1 /
            // period, so period 14 smooths by 1/14.
            return Mov(barIndex, series, period * 2 - 1, MovingAverageType.Exponential);
        }

        /// <summary>
        /// When the stored value at barIndex + 1 is NaN, this seeds with a simple average over 2 *
        /// period - 1 bars; otherwise it blends the price in with k = 1 / period.
        /// </summary>
        public void Wilders(int barIndex, IDataSeries series, IIndicatorDataSeries calculatedValues, int period)
        {
            var smootingPeriod = period * 2 - 1;
            var k = 2.0 / (smootingPeriod + 1);
            calculatedValues[barIndex] = double.IsNaN(calculatedValues[barIndex + 1])
                                             ? Mov(barIndex, series, smootingPeriod, MovingAverageType.Simple)
                                             : series[barIndex] * k + calculatedValues[barIndex + 1] * (1 - k);
        }

        public void WellesWilders(int barIndex, IDataSeries series, IIndicatorDataSeries calculatedValues, int period)
        {
            calculatedValues[barIndex] = WellesWilders(barIndex, series, calculatedValues[barIndex + 1], period);
        }

        /// <summary>
        /// Starts at 0 when the previous value is NaN, then moves a period-th of the gap: previous
        /// 10, price 20 and period 5 give 12.
        /// </summary>
        public double WellesWilders(int barIndex, IDataSeries series, double previousCalculated, int period)
        {
            return double.IsNaN(previousCalculated)
                       ? 0
                       : previousCalculated + 1.0 / period * (series[barIndex] - previousCalculated);
        }

        /// <summary>
        /// Mode 1 gives the lower band and any other mode the upper one.
        /// </summary>
        public double BBands(int barIndex, IDataSeries series, int period, MovingAverageType type, double deviation, int mode)
        {
            return mode == 1
                ? BBandBot(barIndex, series, period, type, deviation)
                : BBandTop(barIndex, series, period, type, deviation);
        }

        public double CCI(int barIndex, IDataSeries typicalPriceSeries, int period)
        {
            double sma = Mov(barIndex, typicalPriceSeries, period, MovingAverageType.Simple);
            if (double.IsNaN(sma)) return Double.NaN;
            double meanDeviation = MeanDeviation(barIndex, typicalPriceSeries, period, sma);
            if (double.IsNaN(meanDeviation)) return Double.NaN;
            return (typicalPriceSeries[barIndex] - sma) / (0.015 * meanDeviation);
        }

        /// <summary>
        /// Returns the mean absolute distance of the window values from sma.
        /// </summary>
        private static double MeanDeviation(int index, IDataSeries typicalPriceSeries, int period, double sma)
        {
            if (period < 1 && !typicalPriceSeries.HasEnoughData(index, period))
                return Double.NaN;
            return typicalPriceSeries.ToEnumerable(index, period).Select(e => Math.Abs(e - sma)).Sum() / period;
        }

        /// <summary>
        /// Places the band below the average by deviation times the population deviation of the
        /// window around that average; BBandTop adds it instead.
        /// </summary>
        public double BBandBot(int barIndex, IDataSeries series, int period, MovingAverageType type, double deviation)
        {
            if (!series.HasEnoughData(barIndex, period))
                return Double.NaN;

            double avg = Mov(barIndex, series, period, type);
            double sum = 0;
            foreach (double value in series.ToEnumerable(barIndex, period))
            {
                sum += (value - avg) * (value - avg);
            }
            return avg - deviation * Math.Sqrt(sum / period);
        }

        public double BBandTop(int barIndex, IDataSeries series, int period, MovingAverageType type, double deviation)
        {
            if (!series.HasEnoughData(barIndex, period))
                return Double.NaN;

            double avg = Mov(barIndex, series, period, type);
            double sum = 0;
            foreach (double value in series.ToEnumerable(barIndex, period))
            {
                sum += (value - avg) * (value - avg);
            }
            return avg + deviation * Math.Sqrt(sum / period);
        }

        /// <summary>
        /// Returns the weighted mean of period values from barIndex, where offset i gets weight
        /// calcWeight(i).
        /// </summary>
        private static double CommonWeightedMa(int barIndex, IDataSeries series, int period, Func<int, double> calcWeight)
        {
            var wSum = 0.0;
            var weightedSum = 0.0;

            for (var i = 0; i < period; i++)
            {
                double weight = calcWeight(i);
                wSum += weight;
                weightedSum += weight * series[i + barIndex];
            }
            return weightedSum / wSum;
        }

        /// <summary>
        /// Recomputes the whole recursion on each call. It seeds with the first non-NaN simple
        /// average found scanning from index Count - period toward 0, then applies the exponential
        /// step on each newer bar down to barIndex. When barIndex is at or above the seed index,
        /// the seed itself is returned.
        /// </summary>
        private double ExponentialMa(int barIndex, IDataSeries series, int period)
        {
            double alpha = 2.0 / (period + 1);

            double result = double.NaN;
            int index = series.Count - period;
            while (double.IsNaN(result) && index >= 0)
            {
                result = Mov(index, series, period, MovingAverageType.Simple);
                index--;
            }
            for (int i = index; i >= barIndex; i--)
            {
                double prv = result;
                result = series[i] * alpha + prv * (1 - alpha);
            }
            return result;
        }

        /// <summary>
        /// Averages simple averages: it builds period + 2 simple averages, each over (period + 1) /
        /// 2 bars rounded down, then takes a simple average of the first (period + 2) / 2 of them,
        /// rounded down. Period 4 gives 2-bar averages and an outer average of 3.
        /// </summary>
        private double TriangularMa(int barIndex, IDataSeries series, int period)
        {
            var sma = new List<double>();
            for (var i = barIndex; i <= barIndex + period + 1; i++)
            {
                sma.Add(Mov(i, series, (int)Math.Floor((period + 1) / 2.0), MovingAverageType.Simple));
            }

            return Mov(0, new IndicatorDataSeries(sma), (int)Math.Floor((period + 2) / 2.0), MovingAverageType.Simple);
        }

        /// <summary>
        /// Sums rises and falls between each bar and the bar after it over period pairs; a rise of
        /// 2 and a fall of 1 give 100 * 1 / 3, about 33.3.
        /// </summary>
        public double CMO(int barIndex, IDataSeries series, int period)
        {
            if (!series.HasEnoughData(barIndex, period))
                return Double.NaN;
            double posSum = 0;
            double negSum = 0;

            for (var i = 0; i < period; i++)
            {
                double prevValue = series[i + barIndex + 1];
                double value = series[i + barIndex];

                posSum += value > prevValue
                    ? value - prevValue
                    : 0;

                negSum += value < prevValue
                    ? prevValue - value
                    : 0;
            }

            return 100.0 * _mathUtility.Div(posSum - negSum, posSum + negSum);
        }
    }
}
