using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
    /// <summary>
    /// Provides the Bollinger Bands - Fibonacci Ratios indicator.
    /// 
    /// Overview 
    /// The Fibonacci Bollinger Bands indicator is based on the same principles as the standard Bollinger Bands indicator developed by 
    /// John Bollinger. The Fibonacci Bollinger Bands indicator bases its upper and lower bands on volatility just like the Bollinger 
    /// Bands indicator does, but instead of using standard deviation as the measure of volatility, a Wilders Smoothed ATR is used in 
    /// its place.
    /// 
    /// The middle band is a moving average used to establish the intermediate-term trend. The 3 upper bands are constructed by using the
    /// Wilders Smoothed ATR and multiplying it by each of the Fibonacci factors (1.6180, 2.6180, and 4.2360) and then adding the results to
    /// the middle band. The 3 lower bands are constructed in the same manner as the upper bands except their results are subtracted from the 
    /// middle band.
    /// 
    /// Interpretation 
    /// The Fibonacci Bollinger Bands indicator may provide good clues to price reversals when used in conjunction with other technical 
    /// analysis methods or indicators.  
    /// 
    /// Implementation
    /// The Price, Periods, MA Type, and Fibonacci Factors have been parameterized to all the user full customization of this indicator. 
    /// </summary>
    [Indicator("Bollinger Bands - Fibonacci Ratios", "{86573725-480C-4307-8894-6B3ECF1C28A7}", Format = @"Bollinger Bands - Fibonacci (%PriceType%,%Period%,%MAType%,%factor1%,%factor2%,%factor3%)
MB = %MidPoint%, UB1 = %UpperBand1%, UB2 = %UpperBand2%, UB3 = %UpperBand3%
LB1 = %LowerBand1%, LB2 = %LowerBand2%, LB3 = %LowerBand3%", IsOverlay = true, Description = @"
Bollinger Bands - Fibonacci Ratios

Overview

The Fibonacci Bollinger Bands indicator is based on the same principles as the standard Bollinger Bands indicator developed by John Bollinger. The Fibonacci Bollinger Bands indicator bases its upper and lower bands on volatility just like the Bollinger Bands indicator does, but instead of using standard deviation as the measure of volatility, a Wilders Smoothed ATR is used in its place.

The middle band is a moving average used to establish the intermediate-term trend. The 3 upper bands are constructed by using the Wilders Smoothed ATR and multiplying it by each of the Fibonacci factors (1.6180, 2.6180, and 4.2360) and then adding the results to the middle band. The 3 lower bands are constructed in the same manner as the upper bands except their results are subtracted from the middle band.

Interpretation

The Fibonacci Bollinger Bands indicator may provide good clues to price reversals when used in conjunction with other technical analysis methods or indicators. 

Implementation

The Price, Periods, MA Type, and Fibonacci Factors have been parameterized to all the user full customization of this indicator.
")]
    public class BollingerBandsFibonacciRatiosIndicator : Indicator
    {
        // Close, high and low are read for every bar to build the true range, whatever PriceType
        // is chosen. Only the middle band uses the applied price.
        IDataSeries _c;
        IDataSeries _h;
        IDataSeries _l;
        IDataSeries _price;

        /// <summary>
        /// Gets or sets the Price parameter.
        /// Applied price. 
        /// </summary>
        [Parameter("Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }
        /// <summary>
        /// Gets or sets the Period parameter.
        /// Number of bars to be included for averaging.
        /// </summary>
        [Parameter("Period", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }
        /// <summary>
        /// Gets or sets the MAType parameter.
        /// Averaging method to apply.
        /// </summary>
        [Parameter("MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MAType { get; set; }
        /// <summary>
        /// Gets or sets the Factor1 parameter.
        /// First Fibonacci factor.
        /// </summary>
        [Parameter("Fibonacci Ratio 1", ParameterType.Double, DefaultValue = 1.618, MinValue = 1.0, MaxValue = 13.0)]
        public double Factor1 { get; set; }
        /// <summary>
        /// Gets or sets the Factor2 parameter.
        /// Second Fibonacci factor.
        /// </summary>
        [Parameter("Fibonacci Ratio 2", ParameterType.Double, DefaultValue = 2.618, MinValue = 1.0, MaxValue = 13.0)]
        public double Factor2 { get; set; }
        /// <summary>
        /// Gets or sets the Factor3 parameter.
        /// Third Fibonacci factor.
        /// </summary>
        [Parameter("Fibonacci Ratio 3", ParameterType.Double, DefaultValue = 4.236, MinValue = 1.0, MaxValue = 13.0)]
        public double Factor3 { get; set; }
        /// <summary>
        /// Gets the Upper_Band_3 output.
        /// </summary>
        [Output("Upper Band 3", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Teal)]
        public IIndicatorDataSeries UpperBand3 { get; set; }
        /// <summary>
        /// Gets the Upper_Band_2 output.
        /// </summary>
        [Output("Upper Band 2", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Green)]
        public IIndicatorDataSeries UpperBand2 { get; set; }
        /// <summary>
        /// Gets the Upper_Band_1 output.
        /// </summary>
        [Output("Upper Band 1", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Olive)]
        public IIndicatorDataSeries UpperBand1 { get; set; }
        /// <summary>
        /// Gets the Mid_Point output.
        /// </summary>
        [Output("Middle Band", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries MidPoint { get; set; }
        /// <summary>
        /// Gets the Lower_Band_3 output.
        /// </summary>
        [Output("Lower Band 3", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Teal)]
        public IIndicatorDataSeries LowerBand3 { get; set; }
        /// <summary>
        /// Gets the Lower_Band_2 output.
        /// </summary>
        [Output("Lower Band 2", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Green)]
        public IIndicatorDataSeries LowerBand2 { get; set; }
        /// <summary>
        /// Gets the Lower_Band_1 output.
        /// </summary>
        [Output("Lower Band 1", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Olive)]
        public IIndicatorDataSeries LowerBand1 { get; set; }
        /// <summary>
        /// Gets the TR plot.
        /// </summary>
        public IIndicatorDataSeries TR { get; set; }

        /// <summary>
        /// This method is called on indicator's initialization.
        /// </summary>
        protected override void OnInitialize()
        {
            // The true range always reads close, high and low directly, so these three series are
            // created regardless of PriceType.
            _c = CreateSeries(DataSeriesType.Close);
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
            // The applied price feeds only the moving average for the middle band. Changing
            // PriceType moves the middle band but leaves the band spacing, which comes from the
            // true range, unchanged.
            _price = CreateSeries(PriceType);
        }

        /// <summary>
        /// This method is called on every tick.
        /// </summary>
        protected override void OnCalculate(int index)
        {
            // In this code a larger index is further back in time, as the Chaikin indicator's
            // "index + Rate" shift also shows. So index + 1 is the close of the bar before the
            // current one.
            var c1 = _c[index + 1];
            // The previous close widens the range whenever the bar gaps up or down from it.
            // Example: previous close 10, high 12, low 11 gives max 12.
            var max = Math.Max(c1, _h[index]);
            // Same gap handling on the low side. With the numbers above, min is 10 (the previous
            // close), not the bar's low of 11.
            var min = Math.Min(c1, _l[index]);
            // True range is max minus min. Here 12 - 10 = 2, where high - low alone would give 1.
            // This value is never negative, because max is at least the high and min is at most
            // the low.
            TR[index] = max - min;
            // Wilders reads from the TR series, so TR[index] must be written on the line above
            // before this call. Reordering these two lines would smooth over a stale or unset
            // value for the current bar.
            var watr = Indicators.Wilders(index, TR, Period);
            // The middle band uses the user's averaging method, while the spacing always uses
            // Wilder smoothing of TR. Changing MAType therefore never changes the distance between
            // the bands.
            var mid = Indicators.Mov(index, _price, Period, MAType);
            MidPoint[index] = mid;
            // Each band is the middle band plus or minus a factor times the smoothed range.
            // Example: mid 100, watr 2, Factor3 4.236 gives 108.472. The factors are not required
            // to be in ascending order, so UB3 is outermost only when Factor3 is the largest.
            UpperBand3[index] = mid + Factor3 * watr;
            UpperBand2[index] = mid + Factor2 * watr;
            // With the default 1.618 and watr 2, UB1 = 103.236 and LB1 = 96.764. The upper and
            // lower bands stay symmetric about the middle band for every factor.
            UpperBand1[index] = mid + Factor1 * watr;
            // Lower bands mirror the upper ones by subtraction of the same product, so LBn and UBn
            // are always equally distant from MidPoint.
            LowerBand1[index] = mid - Factor1 * watr;
            LowerBand2[index] = mid - Factor2 * watr;
            LowerBand3[index] = mid - Factor3 * watr;
        }
    }
}
