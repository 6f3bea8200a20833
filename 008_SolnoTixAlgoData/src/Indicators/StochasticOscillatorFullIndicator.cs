/*
 * Computes the full stochastic oscillator in three chained stages for each bar. Raw %K places the
 * close within the K-bar high-low range. A slowed %K averages raw %K over Sl bars with method MtK,
 * and %D averages the slowed %K over D bars with method Mt. Raw %K is kept in StK, which has no
 * Output attribute, while the slowed %K and %D go to the plotted StdK and StdD lines. OnInitialize
 * must run before OnCalculate because it creates the price series that OnCalculate reads, and the
 * three assignments must keep their order because each stage reads the series written just before
 * it.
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
    /// <summary>   A stochastic oscillator full indicator. </summary>
    [Indicator(
        "Stochastic Oscillator (Full)",
        "{998750b8-d0eb-4626-a735-95356579d43a}",
        Format = "Full Stochastic Osc. (%K%,%Sl%,%MtK%,%D%,%Mt%)\nK = %StDK%, D = %StDD%",
        IsOverlay = false,
        Description =
@"
Stochastic Oscillator (Fast, Slow, Full)

Overview

Developed by George C. Lane in the 1950's, the Stochastic Oscillator comes in 3 flavors: Fast, Slow, and Full. The Stochastic Oscillator is a momentum indicator designed to show the relation of the current close price relative to the high/low range over a given number of periods using a scale of 0-100. It is based on the assumption that in a rising market the price(s) will close near the high of the range and in a declining market the price(s) will close near the low of the range.

The Stochastic Oscillators are typically plotted as 2 lines: %K and %D. %K is the main (fast) line and %D is the signal (slow) line. 

The Fast Stochastic Oscillator is calculated by the formula:

Fast %K = ((Today's Close - Lowest Low in %K Periods) / (Highest High in %K Periods - Lowest Low in %K Periods)) * 100
%D = 3-period simple moving average of Fast %K

The Slow Stochastic Oscillator is calculated by the formula:

Fast %K = ((Today's Close - Lowest Low in %K Periods) / (Highest High in %K Periods - Lowest Low in %K Periods)) * 100
Slowing %K = 3-period simple moving average of Fast %K
%D = 3-period simple moving average of Slowing %K

The Full Stochastic Oscillator is calculated by the formula:

Fast %K = ((Today's Close - Lowest Low in %K Periods) / (Highest High in %K Periods - Lowest Low in %K Periods)) * 100
Slowing %K = N-period moving average of Fast %K
%D = N-period simple moving average of Slowing %K

Interpretation

There are three basic techniques for using the various Stochastic Oscillators to generate trading signals.

Crossovers: 1) %K line / %D line Crossover: A buy signal occurs When the %K line crosses above the %D line and a sell signal occurs when the %K line crosses below the %D line. 2) %K line / 50-level Crossover: When the %K line crosses above 50 a buy signal is given. Alternatively, when the %K line crosses below 50 a sell signal is given.

Divergence: Looking for divergences between the Stochastic Oscillator and price can prove to be very effective in identifying potential reversal points in price movement. Trade long on Classic Bullish Divergence: Lower lows in price and higher lows in the Stochastic Oscillator; Trade short on Classic Bearish Divergence: Higher highs in price and lower highs in the Stochastic Oscillator.

Overbought/Oversold Conditions: The Stochastic Oscillator can be used to identify potential overbought and oversold conditions in price movements. An Overbought condition is generally described as the Stochastic Oscillator being greater than or equal to the 80% level while an oversold condition is generally described as the Stochastic Oscillator being less than or equal to the 20% level. Trades can be generated when the Stochastic Oscillator crosses these levels. A buy signal occurs when the Stochastic Oscillator declines below 20% and then rises above that level. A sell signal occurs when the Stochastic Oscillator rises above 80% and then declines below that level.

Implementation

Fast Stochastic Oscillator: The %K Periods, %D Periods, and %D Method inputs have been parameterized to allow the user full customization of the Fast Stochastic Oscillator indicator. The %K line is plotted as a solid green line; The %D line is plotted as a dashed green line; Horizontal dashed lines identifying common overbought and oversold levels are displayed at the 80/20 levels.

Slow Stochastic Oscillator: The %K Periods, %K Slowing Periods, %K Slowing Method, %D Periods, and %D Method inputs have has been parameterized to allow the user full customization of the Slow Stochastic Oscillator indicator. The %K line is plotted as a solid blue line; The %D line is plotted as a dashed blue line; Horizontal dashed lines identifying common overbought and oversold levels are displayed at the 80/20 levels.

Full Stochastic Oscillator: The %K Periods, %K Slowing Periods, %K Slowing Method, %D Periods, and %D Method inputs have been parameterized to allow the user full customization of the Slow Stochastic Oscillator indicator. The %K line is plotted as a solid blue line; The %D line is plotted as a dashed blue line; Horizontal dashed lines identifying common overbought and oversold levels are displayed at the 80/20 levels.
")]
    [LevelLine(80, Color = OutputColor.Red, Style = LineStyle.Dash)]
    [LevelLine(20, Color = OutputColor.Red, Style = LineStyle.Dash)]
    public class StochasticOscillatorFullIndicator : Indicator
    {
        // High, low and close series, assigned in OnInitialize and read by index in OnCalculate;
        // they are null until then.
        private IDataSeries _h, _l, _c;

        // Window length for the highest-high and lowest-low lookups that build raw %K; limited by
        // the attribute to 1 through 9999.
        [Parameter("%K Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public Int32 K { get; set; }

        // Length of the first smoothing pass, from StK into StdK; this pass is the only thing that
        // separates the plotted %K from raw %K.
        [Parameter("%K Slowing Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1, MaxValue = 9999)]
        public Int32 Sl { get; set; }

        // Averaging method for the first smoothing pass; it is independent of Mt, so %K and %D can
        // be smoothed differently.
        [Parameter("%K Slowing Method", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MtK { get; set; }

        // Length of the second smoothing pass, from StdK into StdD.
        [Parameter("%D Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1, MaxValue = 9999)]
        public Int32 D { get; set; }

        // Averaging method for %D only.
        [Parameter("%D Method", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Mt { get; set; }

        // Plotted %K line, which is raw %K after the Sl-period MtK average rather than raw %K
        // itself.
        [Output("(%K)", Color = OutputColor.Blue, Style = LineStyle.Solid, Thickness = 1)]
        public IIndicatorDataSeries StdK { get; set; }

        // Plotted %D line, built from StdK, so it is smoothed twice relative to raw %K.
        [Output("(%D)", Color = OutputColor.Blue, Style = LineStyle.Dash, Thickness = 1)]
        public IIndicatorDataSeries StdD { get; set; }

        // Raw, unsmoothed %K for each bar; it has no Output attribute and only feeds the first
        // moving average.
        public IIndicatorDataSeries StK { get; set; }

        // Creates the price series once; every OnCalculate call depends on _h, _l and _c being set
        // here first.
        protected override void OnInitialize()
        {
            // Init variables.
            _h          = CreateSeries(DataSeriesType.High);
            _l          = CreateSeries(DataSeriesType.Low);
            _c          = CreateSeries(DataSeriesType.Close);
        }

        // Runs once per bar index. The range is computed once into a local and checked against
        // zero before it is used as a divisor. The subtracted lowest low is fetched again with the
        // same K, so it matches the low used in the range.
        protected override void OnCalculate(Int32 index)
        {
            // Raw %K worked example: close 105, lowest low 100, highest high 110 gives (5 / 10) *
            // 100 = 50. When the highest high equals the lowest low the range is empty and raw %K
            // is set to the midpoint, 50.
            var range   = All.HHV(_h, index, K) - All.LLV(_l, index, K);
            // The zero check catches only an exactly equal high and low; any nonzero range goes
            // through the division, and raw %K falls between 0 and 100 only when the close lies
            // within that range.
            StK[index]  = range == 0 ? 50 : (_c[index] - All.LLV(_l, index, K)) / range * 100;
            // First smoothing pass: StK is passed whole to All.Mov with the current index, so
            // StK[index] must already be stored by the line above.
            StdK[index] = All.Mov(index, StK, Sl, MtK);
            // %D is averaged from StdK, not from StK, so it has to be computed last, after
            // StdK[index] is written.
            StdD[index] = All.Mov(index, StdK, D, Mt);
        }
    }
}
