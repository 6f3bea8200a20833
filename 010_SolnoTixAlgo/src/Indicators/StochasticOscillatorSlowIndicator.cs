/*
 * Produces the slow stochastic by handing all arithmetic to a nested
 * StochasticOscillatorFullIndicator. OnInitialize builds that inner indicator once and passes it
 * the five parameters unchanged. OnCalculate then copies the inner %K and %D values for the same
 * bar into this indicator's two plotted outputs. The slow variant is therefore the full variant
 * with these defaults: 14 %K bars, 3 slowing bars, 3 %D bars and simple averages. Because
 * OnCalculate reads the inner series, OnInitialize must have run before the first bar is
 * calculated.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    // The Format placeholders are spelled like the properties K, Sl, MtK, D and Mt and the outputs
    // StdK and StdD, so keep them in step if a member is renamed. The two LevelLine attributes
    // draw the 20 and 80 bands.
    [Indicator(
        "Stochastic Oscillator (Slow)",
        "{6598c011-fc91-4d0c-a08a-7a489d6dc8b5}",
        Format = "Slow Stochastic Osc. (%K%,%Sl%,%MtK%,%D%,%Mt%)\nK = %StdK%, D = %StdD%",
        IsOverlay = false,
        Description = @"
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
"
    )]
    [LevelLine(20, Style = LineStyle.Dot, Color = OutputColor.Red)]
    [LevelLine(80, Style = LineStyle.Dot, Color = OutputColor.Red)]
    public class StochasticOscillatorSlowIndicator : Indicator
    {
        // Inner full stochastic that does the actual computation. It is null until OnInitialize
        // assigns it, and this class reads only its StdK and StdD series.
        private StochasticOscillatorFullIndicator _fullIndicator;

        // Lookback, in bars, for the high/low range behind raw %K. The attribute limits it to
        // 1..9999, and it is passed to the inner indicator untouched.
        [Parameter("%K Periods",
            ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
        public int K { get; set; }

        // Number of bars used to smooth raw %K into the plotted %K. The default of 3 is what makes
        // this the slow variant; a value of 1 leaves a single bar in that average.
        [Parameter("%K Slowing Periods",
            ParameterType.Integer, DefaultValue = 3, MinValue = 1, MaxValue = 9999)]
        public int Sl { get; set; }

        // Averaging method for the %K smoothing, forwarded to the inner indicator as MtK.
        [Parameter("%K Slowing Method",
            ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MtK { get; set; }

        // Length of the %D signal average. This property and Mt below are only forwarded and are
        // never read anywhere else in this class.
        [Parameter("%D Periods",
            ParameterType.Integer, DefaultValue = 3, MinValue = 1, MaxValue = 9999)]
        public int D { get; set; }

        [Parameter("%D Method",
            ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Mt { get; set; }

        // Plotted %K line, filled bar by bar from the inner indicator's StdK at the same index.
        [Output("(%K)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries StdK { get; set; }
   
        // Plotted %D line, drawn dotted so it stays distinct from the solid %K line of the same
        // colour.
        [Output("(%D)", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries StdD { get; set; }
        public IIndicatorDataSeries StK { get; set; }

        // Creates the inner full stochastic and copies each parameter onto it inside the
        // configuration callback. The inner instance therefore sees the parameter values current
        // when that callback runs, and nothing here pushes later property changes to it.
        protected override void OnInitialize()
        {
            _fullIndicator = CreateIndicator<StochasticOscillatorFullIndicator>(x =>
            {
                x.K = this.K;
                x.Sl = this.Sl;
                x.MtK = this.MtK;
                x.D = this.D;
                x.Mt = this.Mt;
            });
        }

        // Runs once per bar index and does no arithmetic. Both outputs are read from the inner
        // series at the same index, so the two series stay aligned bar for bar with the inner
        // indicator's.
        protected override void OnCalculate(int index)
        {
            StdK[index] = _fullIndicator.StdK[index];
            StdD[index] = _fullIndicator.StdD[index];
        }
    }
}
