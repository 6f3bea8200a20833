using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
    /// <summary>
    /// Provides the Bollinger Bands indicator.
    /// 
    /// Overview 
    /// 
    /// Bollinger Bands were developed by John Bollinger and introduced in the late 1980's. Bollinger Bands serve these 
    /// primary functions:
    ///  - To provide a relative definition of high and low
    ///  - To identify periods of high and low volatility
    ///  - To identify periods when prices are at extreme levels
    /// 
    /// They do this by using standard deviation as a measure of volatility. Since standard deviation is a measure of 
    /// volatility, the bands are self-adjusting; they widen during periods of higher volatility and contract during 
    /// periods of lower volatility. Bollinger Bands consist of 3 bands designed to encompass the majority of a trading 
    /// instrument's price action. The middle band is a basis for the intermediate-term trend, typically a 20-periods 
    /// simple moving average, which also serves as the base for the upper and lower bands. The upper band's and lower 
    /// band's distance from the middle band is determined by volatility. Typically, the upper band is plotted +2 
    /// standard deviations above the middle band while the lower band is plotted -2 standard deviations below the middle 
    /// band. 
    /// 
    /// Interpretation
    /// 
    /// Bollinger Bands are usually calculated using the trading instrument's prices, but they can also be calculated 
    /// using other indicators as their base. These comments refer to bands displayed on prices. Mr. Bollinger notes the 
    /// following characteristics of Bollinger Bands.
    ///  - Sharp price changes tend to occur after the bands tighten as volatility lessens (a.k.a. "the Squeeze") 
    ///  - When prices move outside the bands a continuation of the current trend is implied 
    ///  - Bottoms and tops made outside the bands followed by bottoms and tops made inside the bands call for reversals
    ///    in the trend 
    ///  - A move that originates at one band tends to go all the way to the other band
    /// </summary>
    [Indicator("Bollinger Bands", "{965582E0-59BD-4B74-BB13-105C50E91DD0}", Format = "Bollinger Bands (%Price%,%Period%,%MAType%,%StandardDeviations%)\nMB = %Main%, UB = %Top%, LB = %Bottom%", IsOverlay = true, Description = @"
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
        // The single applied-price series supplies both the average and the standard deviation.
        IDataSeries _barSeries;

        /// <summary>
        /// Gets or sets the Period parameter.
        /// Number of bars to be included for averaging.
        /// </summary>
        [Parameter("Period", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 100)]
        public int Period { get; set; }
        /// <summary>
        /// Gets or sets the Price parameter.
        /// Applied price.
        /// </summary>
        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }
        /// <summary>
        /// Gets or sets the MAType parameter.
        /// Averaging method to apply.
        /// </summary>
        [Parameter("MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MAType { get; set; }
        /// <summary>
        /// Gets or sets the StandardDeviations parameter.
        /// Bootom and top band deviation.
        /// </summary>
        [Parameter("Standard Dev", ParameterType.Double, DefaultValue = 2.0, MinValue = 0.0001, MaxValue = 10.0)]
        public double StandardDeviations { get; set; }
        /// <summary>
        /// Gets the Main output.
        /// </summary>
        [Output("(Middle Band)", Style = LineStyle.Dot, Color = OutputColor.Teal)]
        public IIndicatorDataSeries Main { get; set; }
        /// <summary>
        /// Gets the Top output.
        /// </summary>
        [Output("(Upper Band)", Color = OutputColor.Teal)]
        public IIndicatorDataSeries Top { get; set; }
        /// <summary>
        /// Gets the Bottom output.
        /// </summary>
        [Output("(Lower Band)", Color = OutputColor.Teal)]
        public IIndicatorDataSeries Bottom { get; set; }

        /// <summary>
        /// This method is called on indicator's initialization.
        /// </summary>
        protected override void OnInitialize()
        {
            // Price chooses which bar value (close, high, etc.) is averaged. It must be set before
            // initialization, because the series is created only here.
            _barSeries = CreateSeries(Price);
        }

        /// <summary>
        /// This method is called on every tick.
        /// </summary>
        protected override void OnCalculate(Int32 index)
        {
            // The standard deviation is always computed around a simple moving average, even when
            // MAType selects another method. With a non-simple MAType, the middle band and the
            // deviation are therefore measured around different averages.
            var sd = Indicators.StdDev(index, _barSeries, Period, MovingAverageType.Simple);
            // Only this average follows MAType. It is the centre that both bands are offset from.
            var avg = Indicators.Mov(index, _barSeries, Period, MAType);
            Main[index] = avg;
            // Example: avg 100, sd 1.5, StandardDeviations 2 gives Top 103 and Bottom 97. Because
            // sd is not negative and the minimum factor is 0.0001, Top is never below Main.
            Top[index] = avg + StandardDeviations * sd;
            // Bottom is the mirror of Top, so Main always lies halfway between the two.
            Bottom[index] = avg - StandardDeviations * sd;
        }
    }
}
