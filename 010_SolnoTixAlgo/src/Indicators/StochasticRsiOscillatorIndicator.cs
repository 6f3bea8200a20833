/*
 * Computes a stochastic of RSI from scratch in one pass per bar. Each OnCalculate call splits the
 * bar-to-bar price change into gain and loss series and smooths both with Wilder's method to form
 * RSI. It then places that RSI inside its recent low-high range and applies two moving averages to
 * give the StochRSI line and its %D signal. Every step writes its result into a series at the
 * current index before the next step reads it, so the statement order inside OnCalculate is the
 * dependency order. The only state set up in advance is the price series chosen by RsiPrice.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using LogicalExtension = SolnoTix.Algo.Utilities.LogicalExtension;

namespace SolnoTix.Algo.Indicators
{
    [LevelLine(80, Style = LineStyle.Dot, Color = OutputColor.Red)]
    [LevelLine(50, Style = LineStyle.Dot, Color = OutputColor.Grey)]
    [LevelLine(20, Style = LineStyle.Dot, Color = OutputColor.Red)]
    [Indicator(
        "Stochastic RSI Oscillator",
        "{5b034164-c08c-405f-8679-b5eb9fbc2fe9}",
        Format = "Stochastic RSI Osc. (%rsiprice%,%rsiperiods%,%PerK%,%Sl%,%mtK%,%PerD%,%mtD%) = %StochRSI%",
        IsOverlay = false,
        Description = @"
Stochastic RSI Oscillator

Overview

Introduced by Tuschar Chande and Stanley Kroll in their December, 1992 Stocks and Commodities article entitled, “Stochastic RSI and Dynamic Momentum Index”, the Stochastic RSI Oscillator attempts to combine ideas from two indicators – the Relative Strength Index (RSI) and the Stochastic Oscillator. As its name implies, the Stochastic RSI Oscillator is the RSI run through the stochastic algorithm. The Stochastic RSI Oscillator is a momentum indicator designed to show the relation of the current RSI value relative to its high/low range over a given number of periods using a scale of 0-100. 

The Stochastic RSI Oscillator, much like the other stochastic oscillators, is typically plotted as 2 lines: the StochRSI line and %D. The StochRSI is the main (fast) line and %D is the signal (slow) line. 

The Stochastic RSI Oscillator is calculated by the formula:

StochRSI = ((Today's RSI - Lowest RSI Low in %K Periods) / (Highest RSI High in %K Periods - Lowest RSI Low in %K Periods)) * 100
Slowing StochRSI = 3-period moving average of StochRSI; using a 1-period moving average of StochRSI eliminates this slowing (or smoothing) of the StochRSI
%D = 3-period moving average of Slowing StochRSI

Interpretation

There are three basic techniques for using the Stochastic RSI Oscillator to generate trading signals.

Crossovers: 1) StochRSI / %D line Crossover: A buy signal occurs When the StochRSI crosses above the %D line and a sell signal occurs when the StochRSI crosses below the %D line. 2) StochRSI / 50-level Crossover: When the StochRSI crosses above 50 a buy signal is given. Alternatively, when the StochRSI crosses below 50 a sell signal is given.

Divergence: Looking for divergences between the Stochastic RSI Oscillator and price can prove to be very effective in identifying potential reversal points in price movement. Trade long on Classic Bullish Divergence: Lower lows in price and higher lows in the Stochastic RSI Oscillator; Trade short on Classic Bearish Divergence: Higher highs in price and lower highs in the Stochastic RSI Oscillator.

Overbought/Oversold Conditions: The Stochastic RSI Oscillator can be used to identify potential overbought and oversold conditions in price movements. An Overbought condition is generally described as the Stochastic RSI Oscillator being greater than or equal to the 80% level while an oversold condition is generally described as the Stochastic Oscillator being less than or equal to the 20% level. Trades can be generated when the Stochastic RSI Oscillator crosses these levels. A buy signal occurs when the Stochastic RSI Oscillator declines below 20% and then rises above that level. A sell signal occurs when the Stochastic RSI Oscillator rises above 80% and then declines below that level.

Implementation

The RSI Price, RSI Periods, StochRSI %K Periods, StochRSI % Method, StochRSI %D Periods, and StochRSI %D Method inputs have been parameterized to allow the user full customization of the Stochastic RSI Oscillator. The StochRSI line is plotted as a solid purple line. The %D line is plotted as a dashed purple line. Horizontal dashed lines identifying the centerline level and common overbought/oversold levels are displayed at the respective 50/80/20 levels.
"
    )]
    public class StochasticRsiOscillatorIndicator : Indicator
    {
        // Price series chosen by RsiPrice, created once in OnInitialize and read by every
        // OnCalculate call.
        private IDataSeries _price;

        [Parameter("RSI Price",
            ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType RsiPrice { get; set; }

        // Smoothing length applied to both the gain and the loss averages. Unlike the slow
        // stochastic's inputs, none of these parameters carries a MinValue or MaxValue.
        [Parameter("RSI Periods",
            ParameterType.Integer, DefaultValue = 14)]
        public int RsiPeriods { get; set; }

        // Number of bars of RSI history whose lowest and highest values bound the stochastic
        // range.
        [Parameter("Stochastic RSI %K Periods",
            ParameterType.Integer, DefaultValue = 14)]
        public int PerK { get; set; }

        // Length of the average that turns the raw stochastic into the plotted line; with the
        // default of 1 that average spans a single bar.
        [Parameter("Stochastic RSI %K Slowing Periods",
            ParameterType.Integer, DefaultValue = 1)]
        public int Sl { get; set; }

        [Parameter("Stochastic RSI %K Method",
            ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MtK { get; set; }

        [Parameter("Stochastic RSI %D Periods",
            ParameterType.Integer, DefaultValue = 3)]
        public int PerD { get; set; }

        [Parameter("Stochastic RSI %D Method",
            ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MtD { get; set; }
        // Working series with no Output attribute. RsiR1 holds each bar's gain, and RsiR2 each
        // bar's loss as a positive number. Rs, despite its name, holds the finished RSI value
        // rather than the gain/loss ratio.
        public IIndicatorDataSeries RsiR1 { get; set; }
        public IIndicatorDataSeries RsiR2 { get; set; }
        public IIndicatorDataSeries Rs { get; set; }

        [Output("(StochRSI)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Violet)]
        public IIndicatorDataSeries StochRsi { get; set; }
        // Raw, unsmoothed stochastic of the RSI, kept as a series because All.Mov averages it over
        // Sl bars.
        public IIndicatorDataSeries Aux { get; set; }
   
        [Output("(StochRSI %D)", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Violet)]
        public IIndicatorDataSeries StochRsiD { get; set; }

        // Only the price series is created here; all other series are written directly in
        // OnCalculate.
        protected override void OnInitialize()
        {
            _price = CreateSeries(RsiPrice);
        }

        protected override void OnCalculate(int index)
        {
            // Change from the previous bar's price, read through All.Ref with offset -1.
            var d = _price[index] - All.Ref(_price, index, -1);
            // LogicalExtension.Greater and Less are compared with 1 for true. A rise therefore
            // goes entirely to the gain series and a fall, made positive, to the loss series,
            // while a zero change adds 0 to both. Example: a price of 101 after 100 gives gain 1
            // and loss 0.
            RsiR1[index] = LogicalExtension.Greater(d, 0) == 1 ? d : 0;
            RsiR2[index] = LogicalExtension.Less(d, 0) == 1 ? System.Math.Abs(d) : 0;
            // e is the ratio of Wilder-smoothed gains to Wilder-smoothed losses over RsiPeriods.
            // If smoothed losses are 0 with positive gains, e becomes positive infinity and the
            // next line yields 100. If both are 0, the division gives NaN.
            var e = All.Wilders(index, RsiR1, RsiPeriods) / All.Wilders(index, RsiR2, RsiPeriods);
            // Maps the ratio onto 0..100. For example, e = 2 gives 100 - 100/3 ≈ 66.67, and e = 1
            // gives exactly 50.
            Rs[index] = 100 - (100 / (1 + e));
            // Places the current RSI inside its PerK-bar low-high range on a 0..100 scale. For
            // example, RSI 60 with a low of 40 and a high of 80 gives (20 / 40) * 100 = 50. When
            // the high equals the low the denominator is 0, and the double division gives NaN or
            // infinity.
            Aux[index] = ((Rs[index] - All.LLV(Rs, index, PerK)) / (All.HHV(Rs, index, PerK) - All.LLV(Rs, index, PerK))) * 100;
            // Smooths the raw value over Sl bars with method MtK to give the plotted StochRSI
            // line. %D then averages that line over PerD bars with method MtD, so it must come
            // after this line because it reads StochRsi at the current index.
            StochRsi[index] = All.Mov(index, Aux, Sl, MtK);
            StochRsiD[index] = All.Mov(index, StochRsi, PerD, MtD);
        }
    }
}
