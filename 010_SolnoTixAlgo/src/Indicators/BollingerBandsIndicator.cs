/*
 * Plots Bollinger Bands: a moving average of the chosen price as the middle band, with the upper
 * and lower bands placed StandardDeviations standard deviations away from it. OnInitialize creates
 * the price series from Price, and OnCalculate derives all three outputs for an index from one
 * standard deviation and one moving average taken over the last Period values.
 */
using System;

using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Bollinger Bands", "{965582E0-59BD-4B74-BB13-105C50E91DD0}", 
        Format = "Bollinger Bands (%Price%,%Period%,%MAType%,%StandardDeviations%)\r\n" +
            "MB = %Main%, UB = %Top%, LB = %Bottom%", 
        IsOverlay = true, 
        Description =
@"
Bollinger Bands

Overview

Bollinger Bands were developed by John Bollinger and introduced in the late 1980's. Bollinger Bands serve these primary functions:
 
* To provide a relative definition of high and low

* To identify periods of high and low volatility

* To identify periods when prices are at extreme levels

They do this by using standard deviation as a measure of volatility. Since standard deviation is a measure of volatility, the bands are self-adjusting; they widen during periods of higher volatility and contract during periods of lower volatility. Bollinger Bands consist of 3 bands designed to encompass the majority of a trading instrument's price action. The middle band is a basis for the intermediate-term trend, typically a 20-periods simple moving average, which also serves as the base for the upper and lower bands. The upper band's and lower band's distance from the middle band is determined by volatility. Typically, the upper band is plotted +2 standard deviations above the middle band while the lower band is plotted -2 standard deviations below the middle band. 

Interpretation

Bollinger Bands are usually calculated using the trading instrument's prices, but they can also be calculated using other indicators as their base. These comments refer to bands displayed on prices. Mr. Bollinger notes the following characteristics of Bollinger Bands.

* Sharp price changes tend to occur after the bands tighten as volatility lessens (a.k.a. ""the Squeeze"") 

* When prices move outside the bands a continuation of the current trend is implied 

* Bottoms and tops made outside the bands followed by bottoms and tops made inside the bands call for reversals in the trend 

* A move that originates at one band tends to go all the way to the other band
")]    
    public class BollingerBandsIndicator : Indicator
    {
        // Price series chosen by the Price parameter; both the deviation and the average are
        // computed over it.
        IDataSeries _barSeries;

        // Limited to 1 through 100 bars, a lower cap than the 9999 that some of the other
        // indicators allow for Period.
        [Parameter("Period", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 100)]
        public int Period { get; set; }

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        [Parameter("MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MAType { get; set; }

        // Multiplier for the band distance, with a floor of 1.0E-4 so that the factor itself is
        // never zero.
        [Parameter("Standard Dev", ParameterType.Double, DefaultValue = 2, MinValue = 1.0E-4, MaxValue = 10)]
        public double StandardDeviations { get; set; }

        [Output("(Middle Band)", Color = OutputColor.Aqua, Style = LineStyle.Dash)]
        public IIndicatorDataSeries Main { get; set; }

        [Output("(Upper Band)", Color = OutputColor.Aqua)]
        public IIndicatorDataSeries Top { get; set; }

        [Output("(Lower Band)", Color = OutputColor.Aqua)]
        public IIndicatorDataSeries Bottom { get; set; }

        protected override void OnInitialize()
        {
            _barSeries = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            // The deviation is always taken with a simple moving average, whatever MAType is, so
            // MAType moves the middle band without changing how the deviation is computed.
            var std = Indicators.StdDev(index, _barSeries, Period, MovingAverageType.Simple);
            var ma = Indicators.Mov(index, _barSeries, Period, MAType);

            Main[index] = ma;
            // The bands are symmetric about the middle band: average 50, deviation 1.5 and
            // StandardDeviations 2 give an upper band of 53 and a lower band of 47.
            Top[index] = ma + StandardDeviations * std;
            Bottom[index] = ma - StandardDeviations * std;
        }
    }
}
