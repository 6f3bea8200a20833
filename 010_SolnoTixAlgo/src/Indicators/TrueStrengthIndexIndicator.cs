/*
 * Produces a double-smoothed momentum ratio with a signal line and histogram. Each bar takes the
 * one-bar price change and its absolute value and smooths each through two exponential averages,
 * first over R periods and then over Sm periods. The signed chain, scaled by 100, is divided by
 * the absolute chain. That ratio is averaged over Sigp periods to form the signal line, and the
 * histogram is their difference. Helper series hold the intermediate stages because each later
 * average reads them at the current index, so the steps must run in this order.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using Math = System.Math;

namespace SolnoTix.Algo.Indicators
{
	/// <summary>
	/// True Strength Index (TSI)
	/// </summary>
    [LevelLine(25.0, Style = LineStyle.Dot, Color = OutputColor.Red)]
    [LevelLine(0.0, Style = LineStyle.Dot, Color = OutputColor.Black)]
    [LevelLine(-25.0, Style = LineStyle.Dot, Color = OutputColor.Red)]

    [Indicator("True Strength Index", "{237afa4d-66a8-4c07-b896-1a00de5abcbf}",
    Format = "TSI (%Price%,%R%,%Sm%) = %TSI%\nTSI Signal (%Sigp%) = %Sig%\nTSI Histogram = %Hist% ",
    IsOverlay = false,
    Description = @"
True Strength Index

Overview

The True Strength Index (TSI) is a variation of the Relative Strength indicator developed by William Blau. It is a momentum-based indicator that combines the leading characteristic of a differencing momentum calculation with the lagging characteristic of an averaging function to create an indicator that reflects price direction and is more in sync with market turns.

Interpretation

The TSI can be used to determine general trend direction as well as overbought-oversold conditions. There are three basic techniques for using the TSI to generate trading signals.

Crossovers: TSI /Signal line Crossover: A buy signal occurs when the TSI crosses above the Signal line and a sell signal occurs when the TSI crosses below the Signal line. 

Divergence: Looking for divergences between the TSI and price can prove to be very effective in identifying potential reversal and/or trend continuation points in price movement. There are several types of divergences: 

Classic Divergence (aka: Regular Divergence)
* Bullish Divergence = Lower lows in price and higher lows in the TSI
* Bearish Divergence = Higher highs in price and lower highs in the TSI

Hidden Divergence (aka: Reverse, Continuation, Trend Divergence)
* Bullish Divergence = Lower lows in TSI and higher lows in price
* Bearish Divergence = Higher highs in TSI and lower highs in price

Overbought/Oversold Conditions: The TSI can be used to identify potential overbought and oversold conditions in price movements. An Overbought condition is generally described as the TSI being greater than or equal to the +25 level while an oversold condition is generally described as the TSI being less than or equal to the -25 level. Trades can be generated when the TSI crosses these levels. When the TSI crosses above -25 a buy signal is given. Alternatively, when the TSI crosses below +25 a sell signal is given.

Support /Resistance and “Failure Swings”: Failure swings (a.k.a. support/resistance breakouts) occur when the TSI surpasses a previous high (peak) or falls below a recent low (trough).

TSI / Zero-level Crossover: When the TSI Histogram crosses above 0 a buy signal is given. Alternatively, when the TSI crosses below 0 a sell signal is given.

Implementation

The price, periods, smoothing periods, and signal line periods inputs have been parameterized to allow the user full customization of the TSI indicator. The TSI is plotted as a solid blue line; the Signal line is plotted as a solid red line; also included is a green Histogram plot that represents the difference between the TSI and the Signal line to make identifying their crossover points easier. Horizontal dashed lines are displayed at the +25/0/-25 levels to make identifying common overbought/oversold levels and centerline crossovers easier.
")]
    public class TrueStrengthIndexIndicator : Indicator
    {
        private IDataSeries _price;

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price
        { get; set; }

        // R is the first smoothing stage and Sm the second. The signed and absolute chains use the
        // same pair, so numerator and denominator are smoothed alike.
        [Parameter("Smoothing Periods", ParameterType.Integer, DefaultValue = 20)]
        public int R
        { get; set; }

        [Parameter("Double Smoothing Periods", ParameterType.Integer, DefaultValue = 13)]
        public int Sm
        { get; set; }

        [Parameter("Signal Line Periods", ParameterType.Integer, DefaultValue = 7)]
        public int Sigp
        { get; set; }

        [Output("(TSI)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries Tsi
        { get; set; }

        [Output("(Signal Line)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries Sig
        { get; set; }

        [Output("(Histogram)", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries Hist
        { get; set; }

        // Intermediate stages: MovArg1 is the signed one-bar change, MovArg2 is its absolute
        // value, and Mov1 and Mov2 are their first R-period exponential averages.
        public IIndicatorDataSeries MovArg1 { get; set; }
        public IIndicatorDataSeries MovArg2 { get; set; }
        public IIndicatorDataSeries Mov1 { get; set; }
        public IIndicatorDataSeries Mov2 { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {

            // All.Ref with offset -1 reads the previous bar's price, so this is the one-bar
            // momentum.
            MovArg1[index] = _price[index] - All.Ref(_price, index, -1);
            Mov1[index] = All.Mov(index, MovArg1, R, MovingAverageType.Exponential);
            // The factor of 100 is applied only to the numerator, so the final ratio comes out in
            // percent.
            double Mov1A1 = 100 * All.Mov(index, Mov1, Sm, MovingAverageType.Exponential);
            MovArg2[index] = Math.Abs(MovArg1[index]);
            Mov2[index] = All.Mov(index, MovArg2, R, MovingAverageType.Exponential);
            double Mov2A1 = All.Mov(index, Mov2, Sm, MovingAverageType.Exponential);
            // A zero denominator, as on a flat price where every absolute change is zero, yields 0
            // instead of dividing. If every bar rises by exactly 1, both chains smooth a constant
            // 1 and the result is 100 · 1 / 1 = 100. Steady falls of 1 give −100.
            Tsi[index] = Mov2A1.Equal(0).ToBool() ? 0 : Mov1A1.Div(Mov2A1);
            // The signal line is a Sigp-period exponential average of the TSI itself, so Tsi must
            // already be stored at this index.
            Sig[index] = All.Mov(index, Tsi, Sigp, MovingAverageType.Exponential);
            // Positive values mean the TSI is above its signal line, and a sign change marks a
            // crossover between them.
            Hist[index] = Tsi[index] - Sig[index];
        }
    }
}
