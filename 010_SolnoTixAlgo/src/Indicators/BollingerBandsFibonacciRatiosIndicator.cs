/*
 * Plots a moving-average middle band with three bands above it and three below it, each offset by
 * a Fibonacci factor times a Wilders-smoothed average true range. For each index, OnCalculate
 * stores the true range in TR, smooths it into an ATR, takes a moving average of the chosen price,
 * and then writes all seven outputs from those two numbers. The same Period drives both the ATR
 * smoothing and the middle-band average.
 */
using System;

using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Bollinger Bands - Fibonacci Ratios", "{86573725-480C-4307-8894-6B3ECF1C28A7}",
        Format = "Bollinger Bands - Fibonacci (%PriceType%,%Period%,%MAType%,%factor1%,%factor2%,%factor3%)\r\n" +
                "MB = %MidPoint%, UB1 = %UpperBand1%, UB2 = %UpperBand2%, UB3 = %UpperBand3%\r\n" +
                "LB1 = %LowerBand1%, LB2 = %LowerBand2%, LB3 = %LowerBand3%",
        IsOverlay = true, 
        Description =
@"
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
        // Close, high and low series used only for the true range, whatever PriceType is.
        IDataSeries _c, _h, _l;

        // Series selected by PriceType and averaged to form the middle band.
        IDataSeries _price;

        [Parameter("Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        [Parameter("Period", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        [Parameter("MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MAType { get; set; }

        // Each factor is limited to 1 through 13, and nothing here requires Factor1 < Factor2 <
        // Factor3, so the numbered bands stay in order only if the factors are entered in that
        // order.
        [Parameter("Fibonacci Ratio 1", ParameterType.Double, DefaultValue = 1.618, MinValue = 1, MaxValue = 13)]
        public double Factor1 { get; set; }

        [Parameter("Fibonacci Ratio 2", ParameterType.Double, DefaultValue = 2.618, MinValue = 1, MaxValue = 13)]
        public double Factor2 { get; set; }

        [Parameter("Fibonacci Ratio 3", ParameterType.Double, DefaultValue = 4.236, MinValue = 1, MaxValue = 13)]
        public double Factor3 { get; set; }

        [Output("Upper Band 3", Style = LineStyle.Solid, Color = OutputColor.Aqua, Thickness = 2)]
        public IIndicatorDataSeries UpperBand3 { get; set; }

        [Output("Upper Band 2", Style = LineStyle.Solid, Color = OutputColor.DarkGreen, Thickness = 1)]
        public IIndicatorDataSeries UpperBand2 { get; set; }

        [Output("Upper Band 1", Style = LineStyle.Dash, Color = OutputColor.Olive, Thickness = 1)]
        public IIndicatorDataSeries UpperBand1 { get; set; }

        [Output("Middle Band", Style = LineStyle.Dash, Color = OutputColor.Blue, Thickness = 1)]
        public IIndicatorDataSeries MidPoint { get; set; }

        [Output("Lower Band 3", Style = LineStyle.Solid, Color = OutputColor.Aqua, Thickness = 2)]
        public IIndicatorDataSeries LowerBand3 { get; set; }

        [Output("Lower Band 2", Style = LineStyle.Solid, Color = OutputColor.DarkGreen, Thickness = 1)]
        public IIndicatorDataSeries LowerBand2 { get; set; }

        [Output("Lower Band 1", Style = LineStyle.Dash, Color = OutputColor.Olive, Thickness = 1)]
        public IIndicatorDataSeries LowerBand1 { get; set; }

        // Intermediate true-range series with no Output attribute; it is written in OnCalculate
        // and read back by the Wilders call.
        public IIndicatorDataSeries TR { get; set; }

        protected override void OnInitialize()
        {
            _c = CreateSeries(DataSeriesType.Close);
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
            _price = CreateSeries(this.PriceType);
        }

        protected override void OnCalculate(int index)
        {
            // The close at index + 1 acts as the prior close, and max minus min against this bar's
            // high and low gives the true range.
            var c0 = _c[index + 1];

            var h = Math.Max(c0, _h[index]);
            var l = Math.Min(c0, _l[index]);
            
            this.TR[index] = h - l;

            // Reads TR up to index, so TR[index] must already be set above.
            var atr = this.Indicators.Wilders(index, TR, Period);

            // MAType chooses the averaging only for the middle band; the ATR is always
            // Wilders-smoothed.
            var mid = this.Indicators.Mov(index, this._price, this.Period, this.MAType);

            this.MidPoint[index] = mid;
            // Each upper band adds, and the matching lower band subtracts, the same factor times
            // ATR, so each pair is symmetric around mid: mid 100, ATR 2 and Factor1 1.618 give
            // 103.236 and 96.764.
            this.UpperBand3[index] = mid + Factor3 * atr;
            this.UpperBand2[index] = mid + Factor2 * atr;
            this.UpperBand1[index] = mid + Factor1 * atr;
            this.LowerBand1[index] = mid - Factor1 * atr;
            this.LowerBand2[index] = mid - Factor2 * atr;
            this.LowerBand3[index] = mid - Factor3 * atr;
        }
    }
}
