/*
 * Computes the True Strength Index of a chosen price, one bar per OnCalculate call. The bar-to-bar
 * change of the price goes through two exponential averages, R periods and then Sm periods. Its
 * absolute value goes through the same two averages, and the first result is divided by the second
 * to give Tsi. Tsi is then averaged over Sigp periods to give Sig, and Hist is their difference.
 * Each intermediate series must be written at the current index before an average reads it, so the
 * statements must stay in this order.
 */
using System;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("True Strength Index",
        "{237afa4d-66a8-4c07-b896-1a00de5abcbf}",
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
    [LevelLine(25, Style = LineStyle.Dash, Color = OutputColor.Red)]
    [LevelLine(0, Style = LineStyle.Dash, Color = OutputColor.Black)]
    [LevelLine(-25, Style = LineStyle.Dash, Color = OutputColor.Red)]
    public class TrueStrengthIndexIndicator : Indicator
    {
        // Price series chosen by the Price parameter, created once in OnInitialize and read on
        // every bar.
        IDataSeries _price;

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        // Length of the first exponential pass, applied to both the change and its absolute value;
        // Sm sets the second pass for both, so numerator and denominator are smoothed alike.
        [Parameter("Smoothing Periods", ParameterType.Integer, DefaultValue = 20)]
        public int R { get; set; }

        [Parameter("Double Smoothing Periods", ParameterType.Integer, DefaultValue = 13)]
        public int Sm { get; set; }

        // None of the three TSI periods declares a MinValue or MaxValue, unlike the Ulcer Index
        // Periods parameter.
        [Parameter("Signal Line Periods", ParameterType.Integer, DefaultValue = 7)]
        public int Sigp { get; set; }

        [Output("(TSI)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries Tsi{ get; set; }

        [Output("(Signal Line)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries Sig{ get; set; }

        [Output("(Histogram)", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Green)]
        public IIndicatorDataSeries Hist { get; set; }

        // Working series with no Output attribute: MovArg1 and MovArg2 hold the change and its
        // absolute value, and Mov1 and Mov2 hold their first smoothing, so All.Mov can average
        // them across bars.
        public IIndicatorDataSeries MovArg1{ get; set; }
        public IIndicatorDataSeries MovArg2{ get; set; }
        public IIndicatorDataSeries Mov1{ get; set; }
        public IIndicatorDataSeries Mov2{ get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            // Difference between this bar's price and the value All.Ref returns at offset -1; it
            // is stored first because All.Mov on the next line reads MovArg1 at this index.
            MovArg1[index] = (_price[index] - All.Ref(_price, index, -1));
            Mov1[index] = All.Mov(index, MovArg1, R, MovingAverageType.Exponential);
            // The factor 100 makes the final ratio read in points, matching the +25/0/-25 level
            // lines.
            double moved = (100.0 * All.Mov(index, Mov1, Sm, MovingAverageType.Exponential));

            // The same two passes over the absolute change build the denominator, which weighs net
            // movement against total movement.
            MovArg2[index] = (Math.Abs(MovArg1[index]));
            Mov2[index] = All.Mov(index, MovArg2, R, MovingAverageType.Exponential);
            double movedabs = (All.Mov(index, Mov2, Sm, MovingAverageType.Exponential));

            // A zero denominator gives 0 instead of a division. Example: moved 30 and movedabs 1.5
            // give Tsi 20, below the +25 line.
            Tsi[index] = LogicalExtension.ToBool(LogicalExtension.Equal(movedabs, 0)) ? 0 : MathUtility.Div(moved, movedabs);
            Sig[index] = All.Mov(index, Tsi, Sigp, MovingAverageType.Exponential);
            // Example: Tsi 20 and Sig 18 give 2; a change of sign marks a Tsi/Sig crossover.
            Hist[index] = Tsi[index] - Sig[index];
        }
    }
}
