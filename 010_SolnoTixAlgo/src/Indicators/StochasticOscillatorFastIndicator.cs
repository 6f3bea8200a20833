/*
 * Computes the fast stochastic. %K places the close within the K-bar span between the lowest low
 * and the highest high, on a 0–100 scale. %D averages %K over D bars with the method chosen in Mt.
 * High, low and close come from three series bound in OnInitialize, which must run before
 * OnCalculate. %K is written at index before %D reads it, so the two assignments must keep their
 * order. The %K division goes through MathUtility.Div rather than the plain / that the full
 * variant uses, so a zero-width span is left to that helper.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// Stochastic Oscillator (Fast) Indicator.
    /// </summary>
    [LevelLine(20, Color = OutputColor.Red, Style = LineStyle.Dash)]
    [Indicator("Stochastic Oscillator (Fast)", "{ade1d16b-8f16-4cf0-8c78-00a5f073d47b}", Format = "Fast Stochastic Osc. (%K%,%D%,%Mt%)\n K = %StK%, D = %StD%", IsOverlay = false, Description = @"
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
    public class StochasticOscillatorFastIndicator : Indicator
    {
        // Window for both the lowest low and the highest high. K = 1 uses only the current bar, so
        // %K is where the close sits within that bar's own high-low span.
        [Parameter("%K Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int K { get; set; }

        // Length of the %D average; 3 with the Simple default gives the classic 3-bar %D.
        [Parameter("%D Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1, MaxValue = 9999)]
        public int D { get; set; }

        // Averaging method passed straight to All.Mov for %D.
        [Parameter("%D Method", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Mt { get; set; }

        // %K output: 0 when the close equals the lowest low and 100 when it equals the highest
        // high.
        [Output("(%K)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries Stk { get; set; }

        // %D output, a smoothed copy of %K.
        [Output("(%D)", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Aqua)]
        public IIndicatorDataSeries Std { get; set; }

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

        protected override void OnCalculate(int index)
        {
            // Example with lowest low 10, highest high 20 and close 13: (13 − 10) / (20 − 10) ·
            // 100 = 30.
            Stk[index] = MathUtility.Div(_c[index] - All.LLV(_l, index, K), All.HHV(_h, index, K) - All.LLV(_l, index, K)) * 100;
            
            // With D = 3, Simple, and 30, 60, 90 as the three %K values averaged, %D is 60.
            Std[index] = All.Mov(index, Stk, D, Mt);
        }
    }
}
