/*
 * Plots a volatility line from the spread between each bar's high and low. OnInitialize binds the
 * high and low series once. OnCalculate runs for each index: it stores the spread in HlSeries,
 * takes an exponential average of it at index and at index + Rate, and writes the percent change
 * between the two averages to Volatility.
 */
using System.ComponentModel;

using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Core;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Chaikin's Volatility", "{0C1DF203-8C39-4F76-BE24-0240AACBA8AB}"
        , Format = "Chaikin's Volatility (%Period%,%Rate%) = %Volatility%"
        , IsOverlay = false
        , Description = @"Chaikin's Volatility
Overview

Developed by Marc Chaikin, the Chaikin Volatility indicator quantifies volatility as the widening of the range between high and low prices by comparing the spread between the instrument's high and low prices over n-periods. Chaikin's Volatility indicator is created by first calculating an exponential moving average of the difference between the High and Low price for each period over n-periods (typically 10 periods) and then by calculating the percentage change in the exponential moving average over n-periods (also typically 10 periods).

Interpretation

There are two basic methods to interpret Chaikin's measure of volatility. 

Method 1: Assume that market tops are generally accompanied by increased volatility while the late stages of market bottoms are generally accompanied by decreased volatility.

Method 2: Assume that a shorter term increase in the Volatility indicator indicates an approaching market bottom while a longer term decrease in the volatility indicator indicates an approaching market top.
")]
    [LevelLine(0, Style = LineStyle.Dot, Color = OutputColor.Black)]
    public class ChaikinsVolatilityIndicator : Indicator
    {
        /// <summary>
        /// Length of the exponential average of the high-low spread; both averages in OnCalculate
        /// use this same length.
        /// </summary>
        [Parameter("High-Low Average Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 100)]
        public int Period
        {
            get;
            set;
        }

        /// <summary>
        /// Offset, in series positions, between the two averages that are compared.
        /// </summary>
        [Parameter("Rate of Change Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1, MaxValue = 100)]
        public int Rate
        {
            get;
            set;
        }

        [Output("Volatility", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkPink)]
        public IIndicatorDataSeries Volatility { get; set; }

        /// <summary>
        /// Working series with no Output attribute; it holds the raw high-low spread that both
        /// averages read.
        /// </summary>
        public IIndicatorDataSeries HlSeries { get; set; }

        IDataSeries hSeries;
        IDataSeries lSeries;

        protected override void OnInitialize ()
        {
            hSeries = CreateSeries (DataSeriesType.High);
            lSeries = CreateSeries (DataSeriesType.Low);
        }

        protected override void OnCalculate (int index)
        {
            // The spread must be stored before the average at the same index is taken, because Mov
            // reads HlSeries.
            HlSeries [index] = hSeries [index] - lSeries [index];
            double Hlavg = Indicators.Mov (index, HlSeries, Period, MovingAverageType.Exponential);
            double Hlrate = Indicators.Mov (index + Rate, HlSeries, Period, MovingAverageType.Exponential);
            // Example: an average of 12 against 10 at the offset gives (12 - 10) / 10 * 100 = 20.
            // This is plain double division, so an offset average of 0 yields infinity or NaN
            // rather than an exception.
            Volatility [index] = ((Hlavg - Hlrate) / Hlrate) * 100;
        }
    }
}
