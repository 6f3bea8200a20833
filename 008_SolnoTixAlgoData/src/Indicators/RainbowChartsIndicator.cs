/*
 * Draws ten stacked moving averages over price. The first averages the chosen price with its own
 * period and type, and each of the nine after it averages the line before with the recursive
 * period and type. OnInitialize binds the price series once. OnCalculate then writes all ten
 * outputs at the same index in chain order, so each line reads the value just written above it
 * along with its own earlier bars. Each step adds one more layer of smoothing, making R9 the
 * slowest line to turn.
 */
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    /// <summary>
    /// Marked as an overlay because every line stays in price units; the legend Format shows the
    /// parameters but only the least and most smoothed lines.
    /// </summary>
    [Indicator("Rainbow Charts", "{E57E1D0A-52B1-427D-A7AA-CB21A4C56ED3}",
        Format = "Rainbow Charts (%PriceType%,%Period%,%MAType%,%RecPeriods%,%RecMAType%)\nLeast Smooth MA = %MA%, Smoothest MA = %R9%",
        IsOverlay = true, Description = _description)]
    public class RainbowChartsIndicator : Indicator
    {
        /// <summary>
        /// Help text used only as the attribute's Description; the calculation never reads it.
        /// </summary>
        private const string _description = "\nRainbow Charts\n\nOverview\n\nThe Rainbow Charts and Rainbow Oscillator indicators were created by Mel Widner, Ph.D. and originally introduced in the July 1997 issue of Stocks and Commodities magazine. \n\nThe Rainbow Charts indicator is trend-following indicator. The basis of the Rainbow Charts indicator is a 2-period simple moving average. Recursive smoothing is then applied to the original moving average thereby creating 9 additional moving averages; each new moving average is based on the previous moving average. Through this use of recursive smoothing a full spectrum of trends is created that, when plotted using continuous colors, have the appearance of a rainbow. \n\nThe Rainbow Oscillator is also a trend-following indicator that is based on the same calculations used to create the Rainbow Charts. The Rainbow Oscillator is derived from a consensus of the Rainbow Charts trends. It defines the highest high and lowest low of those moving averages to create an oscillator and bandwidth lines based on those calculations.\n\nInterpretation\n\nOne simple interpretation of the Rainbow Charts indicator is: \n\nWhen the market is rising and the trend is up, the least smoothed line is at the top of the Rainbow (the red line) and the most smoothed line is at the bottom of the Rainbow (the violet line). When the market is declining and the trend is down the order of the Rainbow is reversed; the most smoothed line is at the bottom and the least smoothed line is at the top.\n\nAs the underlying market price moves up or down, the moving averages follow and cross in sequence as the move continues. Price moves away from the Rainbow are seen as potential trend continuations leading to a greater Rainbow width, while price moves towards (or into) the Rainbow are seen as potential reversals leading to a contraction of the Rainbow width. The depth that price penetrates into the Rainbow can be used to judge the strength of the move.\n\nImplementation\n\nThe Price, Periods, and MA Type inputs of the initial trend line (moving average) have been parameterized to allow the user full customization of the Rainbow Charts indicator. The Rainbow Oscillator also allows the user to adjust the Oscillator Periods for further customization of that indicator. However, in both indicators the recursive smoothing for the additional trend lines (moving averages) remains as a 2-period simple moving average of the previous moving average.\n";

        /// <summary>
        /// Price series chosen by PriceType; only the first average reads it directly, and every
        /// other line sees price only through MA.
        /// </summary>
        private IDataSeries _price;

        [Parameter("MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }
        /// <summary>
        /// Both periods have MinValue 1; with a Simple type and period 1, an average of one value
        /// is that value, so the line equals its input.
        /// </summary>
        [Parameter("MA Periods", ParameterType.Integer, DefaultValue = 2, MinValue = 1)]
        public int Period { get; set; }
        [Parameter("MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MAType { get; set; }
        /// <summary>
        /// RecPeriods and RecMAType apply identically to all nine recursive steps, R1 through R9;
        /// no single line can be given a different setting.
        /// </summary>
        [Parameter("Recursive Smoothing Periods", ParameterType.Integer, DefaultValue = 2, MinValue = 1)]
        public int RecPeriods { get; set; }
        [Parameter("Recursive Smoothing MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType RecMAType { get; set; }

        /// <summary>
        /// The ten outputs run in colour from red through violet as smoothing depth grows, which
        /// gives the fan its rainbow order.
        /// </summary>
        [Output("(MA - Least Smooth)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries MA { get; set; }
        [Output("(R1)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Orange)]
        public IIndicatorDataSeries R1 { get; set; }
        [Output("(R2)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Yellow)]
        public IIndicatorDataSeries R2 { get; set; }
        [Output("(R3)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Yellowmellow)]
        public IIndicatorDataSeries R3 { get; set; }
        [Output("(R4)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Green)]
        public IIndicatorDataSeries R4 { get; set; }
        [Output("(R5)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.BlueGreen)]
        public IIndicatorDataSeries R5 { get; set; }
        [Output("(R6)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.SkyBlue)]
        public IIndicatorDataSeries R6 { get; set; }
        [Output("(R7)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Indigo)]
        public IIndicatorDataSeries R7 { get; set; }
        [Output("(R8)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.VioletRed)]
        public IIndicatorDataSeries R8 { get; set; }
        [Output("(R9 - Smoothest)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Violet)]
        public IIndicatorDataSeries R9 { get; set; }

        protected override void OnInitialize()
        {
            // Resolves the selected price type to a series once, before any OnCalculate call reads
            // it.
            _price = CreateSeries(PriceType);
        }

        protected override void OnCalculate(int index)
        {
            // First line of the chain; with Simple and period 2, prices of 10 and 14 on
            // consecutive bars give an MA of 12.
            MA[index] = All.Mov(index, _price, Period, MAType);
            // Averages MA, not price; with Simple and RecPeriods 2, MA values of 12 and 16 give an
            // R1 of 14. These assignments must stay in this order, because each one reads the
            // series written on the line above at this index, and moving one up would read that
            // index before it is written.
            R1[index] = All.Mov(index, MA, RecPeriods, RecMAType);
            R2[index] = All.Mov(index, R1, RecPeriods, RecMAType);
            R3[index] = All.Mov(index, R2, RecPeriods, RecMAType);
            R4[index] = All.Mov(index, R3, RecPeriods, RecMAType);
            // Middle of the chain: R4 has five averaging passes behind it, counting MA.
            R5[index] = All.Mov(index, R4, RecPeriods, RecMAType);
            R6[index] = All.Mov(index, R5, RecPeriods, RecMAType);
            R7[index] = All.Mov(index, R6, RecPeriods, RecMAType);
            R8[index] = All.Mov(index, R7, RecPeriods, RecMAType);
            // R9 is ten averaging passes from price; with Simple and period 2 throughout, a single
            // price jump reaches it spread over eleven bars, more than any other line.
            R9[index] = All.Mov(index, R8, RecPeriods, RecMAType);
        }
    }
}
