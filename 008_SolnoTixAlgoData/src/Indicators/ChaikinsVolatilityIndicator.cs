using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
    //Chaikin's volatility indicator allows the user to select both the HL Averaging
    //period and the Rate of Change period.

    /// <summary>
    /// Provides the Chaikin's Volatility indicator.
    /// 
    /// Overview 
    /// 
    /// Developed by Marc Chaikin, the Chaikin Volatility indicator quantifies volatility as the widening of 
    /// the range between high and low prices by comparing the spread between the instrument's high and 
    /// low prices over n-periods. Chaikin's Volatility indicator is created by first calculating an 
    /// exponential moving average of the difference between the High and Low price for each period over 
    /// n-periods (typically 10 periods) and then by calculating the percentage change in the exponential
    /// moving average over n-periods (also typically 10 periods).
    /// 
    /// Interpretation 
    /// 
    /// There are two basic methods to interpret Chaikin's measure of volatility. 
    /// 
    /// Method 1: Assume that market tops are generally accompanied by increased volatility while the late 
    /// stages of market bottoms are generally accompanied by decreased volatility.
    /// 
    /// Method 2: Assume that a shorter term increase in the Volatility indicator indicates an approaching 
    /// market bottom while a longer term decrease in the volatility indicator indicates an approaching 
    /// market top.
    /// </summary>
    [Indicator("Chaikin's Volatility", "{0C1DF203-8C39-4F76-BE24-0240AACBA8AB}", Format = "Chaikin's Volatility (%Period%,%Rate%) = %Volatility%", IsOverlay = false, Description = @"Chaikin's Volatility
Overview

Developed by Marc Chaikin, the Chaikin Volatility indicator quantifies volatility as the widening of the range between high and low prices by comparing the spread between the instrument's high and low prices over n-periods. Chaikin's Volatility indicator is created by first calculating an exponential moving average of the difference between the High and Low price for each period over n-periods (typically 10 periods) and then by calculating the percentage change in the exponential moving average over n-periods (also typically 10 periods).

Interpretation

There are two basic methods to interpret Chaikin's measure of volatility. 

Method 1: Assume that market tops are generally accompanied by increased volatility while the late stages of market bottoms are generally accompanied by decreased volatility.

Method 2: Assume that a shorter term increase in the Volatility indicator indicates an approaching market bottom while a longer term decrease in the volatility indicator indicates an approaching market top.
")]
    [LevelLine(0, Style = LineStyle.Dash, Color = OutputColor.Black)]
    public class ChaikinsVolatilityIndicator : Indicator
    {
        /// <summary>
        /// Only highs and lows are used. The close and the applied price play no part in this
        /// indicator.
        /// </summary>
        IDataSeries _hSeries;
		IDataSeries _lSeries;

        /// <summary>
        /// Gets or sets the Period parameter.
        /// HL averaging period.
        /// </summary>
        [Parameter("High-Low Average Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 100)]
        public int Period { get; set; }
        /// <summary>
        /// Gets or sets the Rate parameter.
        /// Rate of Change period.
        /// </summary>
        [Parameter("Rate of Change Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 100)]
        public int Rate { get; set; }
        /// <summary>
        /// Gets the Volatility output.
        /// </summary>
        [Output("Volatility", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkPink)]
        public IIndicatorDataSeries Volatility { get; set; }
        /// <summary>
        /// Gets the HlSeries plot.
        /// High-low series plot.
        /// </summary>
        public IIndicatorDataSeries HlSeries { get; set; }
        /// <summary>
        /// This method is called on indicator's initialization.
        /// </summary>
        protected override void OnInitialize()
        {
            // These two series give the bar range that the exponential averages are built from.
            _hSeries = CreateSeries(DataSeriesType.High);
            // The low series is subtracted from the high series for each bar, so the range is not
            // negative for ordinary bars.
            _lSeries = CreateSeries(DataSeriesType.Low);
        }
        /// <summary>
        /// This method is called on every tick.
        /// </summary>
        protected override void OnCalculate(Int32 index)
        {
            // Plot 1 : High - Low
            HlSeries[index] = _hSeries[index] - _lSeries[index];
            // Calculate exponential moving average
            var avg1 = Indicators.Mov(index, HlSeries, Period, MovingAverageType.Exponential);
            // Shift index Rate bars back
            var avg2 = Indicators.Mov(index + Rate, HlSeries, Period, MovingAverageType.Exponential);
            // Plot 2 : Chaikin's volaility
            Volatility[index] = (avg1 - avg2) / avg2 * 100;
        }
    }
}
