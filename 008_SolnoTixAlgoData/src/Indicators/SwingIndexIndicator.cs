/*
 * Computes a per-bar swing value from the current bar's open, high, low and close, together with
 * the open and close at index + 1, which the code uses as the prior bar. OnCalculate derives a
 * range R by choosing among three absolute differences and a scale term tR from the helper Max. It
 * then combines the price changes with both values and with LimitMoveValue. When R is not
 * positive, the bar's output is R itself rather than the ratio.
 */
using System;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Swing Index Indicator", "{2C4F88D5-1EF6-4F78-B849-EE74F4819AD5}",
        IsOverlay = false,
        Format = "Swing Index = %Result%",
        Description = @"
Swing Index Indicator

Overview:
The Swing Index (Wilder) is a popular indicator that shows comparative price strength within a single security by comparing the current open, high, low and close prices with previous prices.

Interpretation:
The Swing Index is a component of the Accumulation Swing Index

Note:
LimitMoveValue is a double value specifying the limit move value to be used in the Swing Index calculations.")]

    public class SwingIndexIndicator : Indicator
    {
        #region Variables
        /// <summary>
        /// Open, high, low and close series created in OnInitialize. OnCalculate reads them at
        /// index and index + 1.
        /// </summary>
        SolnoTix.Algo.Interfaces.IDataSeries _hSeries;
        SolnoTix.Algo.Interfaces.IDataSeries _lSeries;
        SolnoTix.Algo.Interfaces.IDataSeries _oSeries;
        SolnoTix.Algo.Interfaces.IDataSeries _cSeries;
        /// <summary>
        /// R is a field; one of the branches below assigns it on every bar, ties included.
        /// </summary>
        double R;
        #endregion

        #region Parameters
        /// <summary>
        /// Divisor of tR in the final formula, declared as an integer parameter limited to 1
        /// through 200. The LimitMoveValue &gt; 0 check routes a zero value to the R fallback
        /// instead of dividing by it.
        /// </summary>
        [Parameter("Limit Move Value", ParameterType.Integer, DefaultValue = 12, MinValue = 1.0, MaxValue = 200.0)]
        public int LimitMoveValue { get; set; }
        #endregion

        #region Output
        [Output("Swing Index", Color = OutputColor.LightBlue, Style = LineStyle.Solid, Thickness = 1)]
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries Result { get; set; }
        #endregion

        #region Indicator members

        protected override void OnInitialize()
        {
            _hSeries = CreateSeries(SolnoTix.Algo.DataSeriesType.High);
            _lSeries = CreateSeries(SolnoTix.Algo.DataSeriesType.Low);
            _oSeries = CreateSeries(SolnoTix.Algo.DataSeriesType.Open);
            _cSeries = CreateSeries(SolnoTix.Algo.DataSeriesType.Close);
        }

        protected override void OnCalculate(int index)
        {
            double oY = _oSeries[index + 1];
            double oT = _oSeries[index];
            double hT = _hSeries[index];
            double lT = _lSeries[index];
            double cY = _cSeries[index + 1];
            double cT = _cSeries[index];
            // Max returns that shared distance when the two differences are equal and NaN when
            // either is NaN, which then flows into the result.
            double tR = Max(Math.Abs(hT - cY), Math.Abs(lT - cY), Math.Abs(hT - cY));

            double aHY = Math.Abs(hT - cY);
            double aLY = Math.Abs(lT - cY);
            double aHL = Math.Abs(hT - lT);

            // A NaN in any of the three differences makes R NaN. NaN fails R > 0, so NaN is
            // written to the output.
            if (double.IsNaN(aHY) || double.IsNaN(aLY) || double.IsNaN(aHL))
            {
                R = double.NaN;
            }
            else
                if (Math.Abs(hT - cY) >= Math.Abs(lT - cY) && Math.Abs(hT - cY) >= Math.Abs(hT - lT))
                {
                    // Chosen when the high-to-prior-close gap is at least as large as both other
                    // gaps. On a tie with either of them, this branch wins.
                    R = Math.Abs(hT - cY) - .5 * Math.Abs(lT - cY) + .25 * Math.Abs(cY - oY);
                }
                else
                    if (Math.Abs(lT - cY) > Math.Abs(hT - cY) && Math.Abs(lT - cY) >= Math.Abs(hT - lT))
                    {
                        R = Math.Abs(lT - cY) - .5 * Math.Abs(hT - cY) + .25 * Math.Abs(cY - oY);
                    }
                    else
                        if (Math.Abs(hT - lT) > Math.Abs(hT - cY) && Math.Abs(hT - lT) > Math.Abs(lT - cY))
                        {
                            // Example: high 12, low 9, prior close 10 and prior open 9.5 give gaps
                            // of 2, 1 and 3. Only this branch matches, so R = 3 + 0.25 × 0.5 =
                            // 3.125.
                            R = Math.Abs(hT - lT) + .25 * Math.Abs(cY - oY);
                        }

            if (R > 0 && LimitMoveValue > 0)
            {
                // Continuing the example with open 10, close 11 and LimitMoveValue 12, the
                // numerator is 1 + 0.5 + 0.125 = 1.625 and tR is 2. The result is 50 × (1.625 /
                // 3.125) × (2 / 12) ≈ 4.33.
                Result[index] = 50 * ((cT - cY + .5 * (cT - oT) + .25 * (cY - oY)) / R) * (tR / LimitMoveValue);
            }
            else
            {
                Result[index] = R;
            }
        }

        /// <summary>
        /// Compares only the first two arguments, using CompareTo. The third is returned solely on
        /// an exact tie: Max(3, 5, 3) returns 5, and Max(2, 2, 7) returns 7.
        /// </summary>
        static double Max(double value1, double value2, double defValue)
        {
            if (double.IsNaN(value1) || double.IsNaN(value2))
            {
                return double.NaN;
            }
            else
            {
                if (value1.CompareTo(value2) > 0)
                {
                    return value1;
                }
                if (value1.CompareTo(value2) < 0)
                {
                    return value2;
                }
                return defValue;
            }
        }
        #endregion
    }
}
