/*
 * Computes a swing index for each bar from the current open, high, low and close and the previous
 * bar's open and close. OnCalculate first derives R from whichever is largest of three distances:
 * high to previous close, low to previous close, or high to low. It then scales the weighted price
 * change by 50, divides by R, multiplies by the largest move and divides by LimitMoveValue. R
 * lives in a field but is rewritten on every bar before it is used.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
	[Indicator("Swing Index Indicator", "{2C4F88D5-1EF6-4F78-B849-EE74F4819AD5}", IsOverlay = false, Format = "Swing Index = %Result%",
		Description = "\r\nSwing Index Indicator\r\n\r\nOverview:\r\nThe Swing Index (Wilder) is a popular indicator that shows comparative price strength within a single security by comparing the current open, high, low and close prices with previous prices.\r\n\r\nInterpretation:\r\nThe Swing Index is a component of the Accumulation Swing Index\r\n\r\nNote:\r\nLimitMoveValue is a double value specifying the limit move value to be used in the Swing Index calculations.")]
	public class SwingIndexIndicator : Indicator
	{
		[Parameter("Limit Move Value", ParameterType.Integer, DefaultValue = 12, MinValue = 1, MaxValue = 200)]
        public int LimitMoveValue { get; set; }
		[Output("Swing Index", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.BlueViolet)]
        public IIndicatorDataSeries Result { get; set; }

		private IDataSeries _hSeries;
        private IDataSeries _lSeries;
        private IDataSeries _oSeries;
        private IDataSeries _cSeries;

        /// <summary>
        /// Holds the range term for the current bar only. Non-NaN distances always make one of the
        /// three branches match, so no value from an earlier bar carries over.
        /// </summary>
        private double R;

		protected override void OnInitialize()
        {		
            this._hSeries = CreateSeries(DataSeriesType.High);
            this._lSeries = CreateSeries(DataSeriesType.Low);
            this._oSeries = CreateSeries(DataSeriesType.Open);
            this._cSeries = CreateSeries(DataSeriesType.Close);
        }

		protected override void OnCalculate(int index)
        {		
            // Offset index + 1 is read as the preceding bar.
            double prevOpen = this._oSeries[index + 1];
            double open = this._oSeries[index];
            double high = this._hSeries[index];
            double low = this._lSeries[index];
            double prevClose = this._cSeries[index + 1];
            double close = this._cSeries[index];
            // When high and low are equally far from the previous close, this gives that
            // shared distance. A NaN input gives NaN.
            double maxMove = this.Max(Math.Abs(high - prevClose), Math.Abs(low - prevClose), Math.Abs(high - prevClose));
            double highToPrevClose = Math.Abs(high - prevClose);
            double lowToPrevClose = Math.Abs(low - prevClose);
            double highToLow = Math.Abs(high - low);

            // The branches use inclusive comparisons, so when two distances tie for largest the
            // first matching branch sets R for this bar.
            if (double.IsNaN(highToPrevClose) || double.IsNaN(lowToPrevClose) || double.IsNaN(highToLow))
                this.R = Double.NaN;
            else if (highToPrevClose >= lowToPrevClose && highToPrevClose >= highToLow)
                this.R = Math.Abs(high - prevClose) - 0.5 * Math.Abs(low - prevClose) + 0.25 * Math.Abs(prevClose - prevOpen);
            else if (lowToPrevClose >= highToPrevClose && lowToPrevClose >= highToLow)
                this.R = Math.Abs(low - prevClose) - 0.5 * Math.Abs(high - prevClose) + 0.25 * Math.Abs(prevClose - prevOpen);
            else if (highToLow >= highToPrevClose && highToLow >= lowToPrevClose)
                this.R = Math.Abs(high - low) + 0.25 * Math.Abs(prevClose - prevOpen);
            
            // Example: high 11, low 9, close 10.5, open 10, previous close 10, previous open 9.5,
            // LimitMoveValue 12. The distances are 1, 1 and 2, so the third branch gives R =
            // 2.125, and maxMove is 1. The bracket is 0.5 + 0.25 + 0.125 = 0.875, giving 43.75 /
            // 2.125 × 1 / 12 ≈ 1.716. A NaN or non-positive R is written out unchanged.
            if (this.R > 0.0 && this.LimitMoveValue > 0)
                this.Result[index] = (50.0 * (close - prevClose + 0.5 * (close - open) + 0.25 * (prevClose - prevOpen)) / R * maxMove / LimitMoveValue);
            else 
                this.Result[index] = this.R;
        }

        /// <summary>
        /// Returns the larger of the first two values, NaN if either one is NaN, and defValue when
        /// they compare equal.
        /// </summary>
        private double Max(double value1, double value2, double defValue)
        {
            if (double.IsNaN(value1) || double.IsNaN(value2))
                return double.NaN;
            if (value1.CompareTo(value2) > 0)
                return value1;
            if (value1.CompareTo(value2) < 0)
                return value2;
            return defValue;
        }
	}
}
