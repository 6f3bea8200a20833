/*
 * Runs the stochastic range calculation twice, once on price and once on its own smoothed result,
 * then adds a signal line. Each bar places the close within the KPeriod high-low range into
 * seriesSt and smooths it into St. The same range step is repeated on St into seriesDSt, which is
 * smoothed into DSt, and DSt is averaged into DStD. Every step reads the series written by the
 * step before at the same index, so the five assignments must stay in this order. seriesSt, St and
 * seriesDSt are unplotted working series.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Double Stochastic Oscillator",
        "{D06D5008-49F2-4871-B689-205F6C63DB39}",
        Format = "Double Stochastic Osc. (%KPeriod%,%SlPeriod%,%Mt%,%DPeriod%,%MtD%)" + "\r\n" + "DSO = %DSt%, Signal = %DStD%", IsOverlay = false, Description =
            "\r\n" +
            "Double Stochastic Oscillator \r\n" +
            "\r\n" +
            "Overview\r\n" +
            "\r\n" +
            "The Double Stochastic Oscillator is a deviation from the Stochastic Oscillators developed by George C. Lane in the 1" +
            "950's. The Double Stochastic Oscillator can be interpreted in the same manner as other Stochastic Oscillators. Like th" +
            "e original Stochastic Oscillators, it is a momentum indicator designed to show the relation of the current close pri" +
            "ce relative to the high/low range over a given number of periods using a scale of 0-100. It is based on the assumption" +
            " that in a rising market the price(s) will close near the high of the range and in a declining market the price(s) will" +
            " close near the low of the range.\r\n" +
            "\r\n" +
            "The Double Stochastic Oscillator is plotted as 2 lines: %K and %D. %K is the main (fast) line and %D is the signal (" +
            "slow) line. \r\n" +
            "\r\n" +
            "The Double Stochastic Oscillator is calculated by the formula:\r\n" +
            "\r\n" +
            "Fast %K = ((Today's Close - Lowest Low in %K Periods) / (Highest High in %K Periods - Lowest Low in %K Periods)) * 1" +
            "00\r\n" +
            "\r\n" +
            "Slowing %K = N-period moving average of Fast %K\r\n" +
            "\r\n" +
            "Double %K = ((Today's Slowing %K - Lowest Low Slowing %K in %K Periods) / (Highest High Slowing %K in %K Periods - Lo" +
            "west Low Slowing %K in %K Periods)) * 100\r\n" +
            "\r\n" +
            "Double Slowing %K = N-period moving average of Double %K\r\n" +
            "\r\n" +
            "%D = 3-period simple moving average of Double Slowing %K\r\n" +
            "\r\n" +
            "Interpretation\r\n" +
            "\r\n" +
            "There are three basic techniques for using the Double Stochastic Oscillator to generate trading signals.\r\n" +
            "\r\n" +
            "Crossovers: 1) %K line / %D line Crossover: A buy signal occurs When the %K line crosses above the %D line and a sell signal occurs when the %K line crosses below the %D line. 2) %K line / 50-level Crossover: When the %K line crosses above 50 a buy signal is given. Alternatively, when the %K line crosses below 50 a sell signal is given.\r\n" +
            "\r\n" +
            "Divergence: Looking for divergences between the Double Stochastic Oscillator and price can prove to be very effectiv" +
            "e in identifying potential reversal points in price movement. Trade long on Classic Bullish Divergence: Lower lows in" +
            " price and higher lows in the Double Stochastic Oscillator; Trade short on Classic Bearish Divergence: Higher highs" +
            " in price and lower highs in the Double Stochastic Oscillator.\r\n" +
            "\r\n" +
            "Overbought/Oversold Conditions: The Double Stochastic Oscillator can be used to identify potential overbought and ov" +
            "ersold conditions in price movements. An Overbought condition is generally described as the Double Stochastic Oscilla" +
            "tor being greater than or equal to the 80% level while an oversold condition is generally described as the Double Stoc" +
            "hastic Oscillator being less than or equal to the 20% level. Trades can be generated when the Double Stochastic Oscil" +
            "lator crosses these levels. A buy signal occurs when the Double Stochastic Oscillator declines below 20% and then rises" +
            " above that level. A sell signal occurs when the Double Stochastic Oscillator rises above 80% and then declines below" +
            " that level.\r\n" +
            "\r\n" +
            "Implementation\r\n" +
            "\r\n" +
            "The %K Periods, %K Slowing Periods, %K Slowing Method, %D Periods, and %D Method inputs have been parameterized to al" +
            "low the user full customization of the Double Stochastic Oscillator. The %K line is plotted as a solid blue line; Th" +
            "e %D line is plotted as a dashed blue line; Horizontal dashed lines identifying common overbought and oversold levels" +
            " are displayed at the 80/20 levels.\r\n")]
    [LevelLine(80, Style = LineStyle.Dash, Color = OutputColor.Red)]
    [LevelLine(20, Style = LineStyle.Dash, Color = OutputColor.Red)]
    public class DoubleStochasticOscillatorIndicator : Indicator
    {
        // Price series built once in OnInitialize and only read in OnCalculate.
        private IDataSeries _h, _l, _c;

        // Look-back for both range steps. The high-low range of price and the high-low range of St
        // both use KPeriod.
        [Parameter("%K Periods", ParameterType.Integer, DefaultValue = 10, MinValue = 1)]
        public int KPeriod { get; set; }

        // SlPeriod and Mt smooth both passes, producing St and DSt, even though the attribute
        // labels them as %K settings only.
        [Parameter("%K Slowing Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1)]
        public int SlPeriod { get; set; }

        [Parameter("%K Slowing Method", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Mt { get; set; }

        // DPeriod and MtD drive only the final signal average, DStD.
        [Parameter("%D Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1)]
        public int DPeriod { get; set; }

        [Parameter("%D Method", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MtD { get; set; }

        [Output("DSO", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries DSt { get; set; }
        [Output("DSO Signal", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries DStD { get; set; }
        // Raw first-pass value, between 0 and 100 when the close lies within the KPeriod range.
        public IIndicatorDataSeries seriesSt { get; set; }
        // First-pass value after SlPeriod smoothing; it is the input to the second range step.
        public IIndicatorDataSeries St { get; set; }
        // Raw second-pass value before it is smoothed into DSt.
        public IIndicatorDataSeries seriesDSt { get; set; }


        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
            _c = CreateSeries(DataSeriesType.Close);
        }

        protected override void OnCalculate(int index)
        {
            // Example: close 105, lowest low 100 and highest high 110 give (105 - 100) / (110 -
            // 100) * 100 = 50. If the highest high equals the lowest low, the double division by
            // zero produces NaN or an infinity rather than throwing.
            seriesSt[index] = (_c[index] - All.LLV(_l, index, KPeriod)) / (All.HHV(_h, index, KPeriod) - All.LLV(_l, index, KPeriod)) * 100;
            St[index] = All.Mov(index, seriesSt, SlPeriod, Mt);
            // The same formula applied to St, placing the smoothed value within its own KPeriod
            // range. For example, St of 30 in a range of 20..40 gives (30 - 20) / (40 - 20) * 100
            // = 50. A flat St range hits the same division-by-zero case as the line above.
            seriesDSt[index] = (St[index] - All.LLV(St, index, KPeriod)) / (All.HHV(St, index, KPeriod) - All.LLV(St, index, KPeriod)) * 100;
            // Smoothed with the same SlPeriod and Mt as the first pass.
            DSt[index] = All.Mov(index, seriesDSt, SlPeriod, Mt);
            // The signal averages the plotted DSt values, not the raw seriesDSt.
            DStD[index] = All.Mov(index, DSt, DPeriod, MtD);
        }
    }
}
