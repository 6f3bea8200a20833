/*
 * Computes the full stochastic in three stages per bar. Raw %K in StK places the close within the
 * K-bar span of lows and highs. Slowed %K in StdK averages StK over Sl bars using MtK, and %D in
 * StdD averages StdK over D bars using Mt. Only StdK and StdD are plotted; StK is a working series
 * feeding them. Each stage reads what the stage above wrote at the same index, so the three
 * assignments must stay in order. OnInitialize must run first to bind the high, low and close
 * series.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// Stochastic Oscillator (Full) Indicator.
    /// </summary>
    [LevelLine(20, Color = OutputColor.Red, Style = LineStyle.Dash)]
    [Indicator("Stochastic Oscillator (Full)", "{998750b8-d0eb-4626-a735-95356579d43a}", Format = "Full Stochastic Osc. (%K%,%Sl%,%MtK%,%D%,%Mt%)\nK = %StDK%, D = %StDD%", IsOverlay = false, Description = @"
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
    public class StochasticOscillatorFullIndicator : Indicator
    {
        // Window for the lowest low and highest high behind raw %K.
        [Parameter("%K Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int K { get; set; }

        // Slowing length. With 3 and the Simple method, StdK is the usual slow %K.
        [Parameter("%K Slowing Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1, MaxValue = 9999)]
        public int Sl { get; set; }

        // Method for the slowing step, chosen independently of Mt.
        [Parameter("%K Slowing Method", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MtK { get; set; }

        // Length of the %D average stacked on the slowed line.
        [Parameter("%D Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1, MaxValue = 9999)]
        public int D { get; set; }

        // Method for %D, passed to All.Mov with D.
        [Parameter("%D Method", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Mt { get; set; }

        // The plotted %K is the slowed value, not the raw one held in StK.
        [Output("(%K)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries StdK { get; set; }

        // %D: a second average, built on StdK rather than on the raw %K.
        [Output("(%D)", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries StdD { get; set; }

        // Raw %K, kept as a series because All.Prev and All.Mov read it at other bars than the
        // current one.
        public IIndicatorDataSeries StK { get; set; }

        // The three price series come from fixed data types, not from a parameter.
        private IDataSeries _h;

        private IDataSeries _l;

        private IDataSeries _c;

        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
            _c = CreateSeries(DataSeriesType.Close);
        }

        // Writes only at index on each call; earlier bars of every series are read, never
        // rewritten.
        protected override void OnCalculate(int index)
        {
            // Raw %K uses plain division here. With low 10, high 20 and close 18, this gives 80.
            // A flat range has no position within it, so the previous raw %K is carried (mid-scale on the first bar).
            var range = All.HHV(_h, index, K) - All.LLV(_l, index, K);
            // Only an exact 0 takes this branch; any nonzero range, however small, goes to the
            // division.
            if (range == 0)
                StK[index] = All.Prev(StK, index, 50);
            else
                StK[index] = ((_c[index] - All.LLV(_l, index, K)) / range * 100);

            // Example with Sl = 3, Simple, and raw %K of 80, 50, 20 over the three bars averaged:
            // StdK is 50.
            StdK[index] = All.Mov(index, StK, Sl, MtK);

            // Example with D = 3, Simple, and slowed values of 50, 40, 30: StdD is 40. It reads
            // StdK, so this line must come after the slowing step.
            StdD[index] = All.Mov(index, StdK, D, Mt);
        }
    }
}
