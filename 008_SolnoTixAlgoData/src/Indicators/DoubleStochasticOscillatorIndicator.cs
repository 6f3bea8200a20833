/*
 * Builds a stochastic of a stochastic in five stages per bar; each stage writes one series at the
 * current index before the next stage reads it. First, close is placed within the KPeriod high-low
 * range as a 0 to 100 value and smoothed with SlPeriod and Mt. That smoothed line is then placed
 * within its own KPeriod range and smoothed again with the same settings to give the DSO line.
 * Finally, DPeriod and MtD average DSO into the signal line. The high, low and close series are
 * created once in OnInitialize, and three unmarked series carry the intermediate stages.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Double Stochastic Oscillator", "{D06D5008-49F2-4871-B689-205F6C63DB39}",
    Format = "Double Stochastic Osc. (%KPeriod%,%SlPeriod%,%Mt%,%DPeriod%,%MtD%)\nDSO = %DSt%, Signal = %DStD%",
    IsOverlay = false,
    Description = @"
Double Stochastic Oscillator 

Overview

The Double Stochastic Oscillator is a deviation from the Stochastic Oscillators developed by George C. Lane in the 1950's. The Double Stochastic Oscillator can be interpreted in the same manner as other Stochastic Oscillators. Like the original Stochastic Oscillators, it is a momentum indicator designed to show the relation of the current close price relative to the high/low range over a given number of periods using a scale of 0-100. It is based on the assumption that in a rising market the price(s) will close near the high of the range and in a declining market the price(s) will close near the low of the range.

The Double Stochastic Oscillator is plotted as 2 lines: %K and %D. %K is the main (fast) line and %D is the signal (slow) line. 

The Double Stochastic Oscillator is calculated by the formula:

Fast %K = ((Today's Close - Lowest Low in %K Periods) / (Highest High in %K Periods - Lowest Low in %K Periods)) * 100

Slowing %K = N-period moving average of Fast %K

Double %K = ((Today's Slowing %K - Lowest Low Slowing %K in %K Periods) / (Highest High Slowing %K in %K Periods - Lowest Low Slowing %K in %K Periods)) * 100

Double Slowing %K = N-period moving average of Double %K

%D = 3-period simple moving average of Double Slowing %K

Interpretation

There are three basic techniques for using the Double Stochastic Oscillator to generate trading signals.

Crossovers: 1) %K line / %D line Crossover: A buy signal occurs When the %K line crosses above the %D line and a sell signal occurs when the %K line crosses below the %D line. 2) %K line / 50-level Crossover: When the %K line crosses above 50 a buy signal is given. Alternatively, when the %K line crosses below 50 a sell signal is given.

Divergence: Looking for divergences between the Double Stochastic Oscillator and price can prove to be very effective in identifying potential reversal points in price movement. Trade long on Classic Bullish Divergence: Lower lows in price and higher lows in the Double Stochastic Oscillator; Trade short on Classic Bearish Divergence: Higher highs in price and lower highs in the Double Stochastic Oscillator.

Overbought/Oversold Conditions: The Double Stochastic Oscillator can be used to identify potential overbought and oversold conditions in price movements. An Overbought condition is generally described as the Double Stochastic Oscillator being greater than or equal to the 80% level while an oversold condition is generally described as the Double Stochastic Oscillator being less than or equal to the 20% level. Trades can be generated when the Double Stochastic Oscillator crosses these levels. A buy signal occurs when the Double Stochastic Oscillator declines below 20% and then rises above that level. A sell signal occurs when the Double Stochastic Oscillator rises above 80% and then declines below that level.

Implementation

The %K Periods, %K Slowing Periods, %K Slowing Method, %D Periods, and %D Method inputs have been parameterized to allow the user full customization of the Double Stochastic Oscillator. The %K line is plotted as a solid blue line; The %D line is plotted as a dashed blue line; Horizontal dashed lines identifying common overbought and oversold levels are displayed at the 80/20 levels.
")]
    [LevelLine(20.0, Style = LineStyle.Dot, Color = OutputColor.Red)]
    [LevelLine(80.0, Style = LineStyle.Dot, Color = OutputColor.Red)]
    public class DoubleStochasticOscillatorIndicator : Indicator
    {
        // Raw high series, used only by the first stage along with the low and close series below.
        IDataSeries _h;
        IDataSeries _l;
        IDataSeries _c;

        // Window for both range scans: the one over price and the one over the smoothed line.
        [Parameter("%K Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1)]
        public int KPeriod { get; set; }

        // Shared by both smoothing passes together with Mt, so changing either one alters the DSO
        // line twice over.
        [Parameter("%K Slowing Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1)]
        public int SlPeriod { get; set; }

        [Parameter("%K Slowing Method", DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Mt { get; set; }

        // Affects only the signal line DStD.
        [Parameter("%D Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1)]
        public int DPeriod { get; set; }

        [Parameter("%D Method", DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MtD { get; set; }

        [Output("DSO", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries DSt { get; set; }

        [Output("DSO Signal", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries DStD { get; set; }

        // Intermediate stage not marked as an output: seriesSt holds the raw first stochastic and
        // St its smoothed form. Both must be filled at index before anything averages or scans
        // them.
        public IIndicatorDataSeries seriesSt { get; set; }
        public IIndicatorDataSeries St { get; set; }

        // Second raw stochastic, computed over St rather than over price.
        public IIndicatorDataSeries seriesDSt { get; set; }

        protected override void OnInitialize()
        {
            _h = this.CreateSeries(DataSeriesType.High);
            _l = this.CreateSeries(DataSeriesType.Low);
            _c = this.CreateSeries(DataSeriesType.Close);
        }

        protected override void OnCalculate(int index)
        {
            // Places close within the range. A close of 15 with a lowest low of 10 and a highest
            // high of 20 gives (15 - 10) / (20 - 10) * 100 = 50.
            this.seriesSt[index] = (_c[index] - All.LLV(_l, index, this.KPeriod)) /
                (All.HHV(_h, index, this.KPeriod) - All.LLV(_l, index, this.KPeriod)) * 100;

            // The smoothing reads seriesSt at this index, so it must run after the line above.
            this.St[index] = All.Mov(index, this.seriesSt, this.SlPeriod, this.Mt);

            // Same formula applied to St. If St is 60 within a range of 40 to 80, the result is
            // (60 - 40) / (80 - 40) * 100 = 50.
            this.seriesDSt[index] = (St[index] - All.LLV(this.St, index, this.KPeriod)) /
                (All.HHV(this.St, index, this.KPeriod) - All.LLV(this.St, index, this.KPeriod)) * 100;

            // The second smoothing reuses SlPeriod and Mt and gives the plotted DSO line.
            this.DSt[index] = All.Mov(index, this.seriesDSt, this.SlPeriod, this.Mt);

            // The signal line is computed last because it averages DSt, including this index.
            this.DStD[index] = All.Mov(index, this.DSt, this.DPeriod, this.MtD);
        }
    }
}
