/*
 * Computes a double-smoothed average line over the chosen price. On each bar, the price is
 * averaged over Period bars into MA. MA is then averaged again with the same settings, and Dema is
 * twice the first average minus that second average. MA is an unplotted working series, and it
 * must be written before the second Mov call because that call reads it.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Moving Average - Double Exponential (DEMA)", "{18FE31BC-C404-4D6E-89CC-DF4A2DBEDE38}", Format = "DEMA (%PriceType%,%Period%,%MAType%) = %Dema%",
        IsOverlay = true, Description =
            "\r\n" +
            "Double Exponential Moving Average (DEMA)\r\n" +
            "\r\n" +
            "Overview\r\n" +
            "\r\n" +
            "Developed by Patrick Mulloy and introduced in the February 1994 issue of Technical Analysis of Stocks & Commodities" +
            " magazine, this trend indicator is an acronym standing for \"Double Exponential Moving Average\". DEMA was designed" +
            " to lessen the lag of a regular exponential moving average. It is a composite of a single exponential MA and a doub" +
            "le exponential MA that produces less lag than its two components individually; it is NOT a moving average of a movin" +
            "g average.\r\n" +
            "\r\n" +
            "Interpretation\r\n" +
            "\r\n" +
            "The DEMA can be used in place of traditional moving averages. Please refer to the \"Moving Average\" indicator for ad" +
            "ditional details.\t\t\r\n" +
            "")]
    public class DoubleExponentialMovingAverageIndicator : Indicator
    {
        private IDataSeries _price;

        [Parameter("MA Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1)]
        public int Period { get; set; }

        [Parameter("MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        [Parameter("MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
        public MovingAverageType MAType { get; set; }

        [Output("(Dema)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Orange)]
        public IIndicatorDataSeries Dema { get; set; }

        /// <summary>
        /// No Output attribute. It holds the first average for each bar so that the second Mov call
        /// can average across it.
        /// </summary>
        public IIndicatorDataSeries MA { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(PriceType);
        }
        protected override void OnCalculate(int index)
        {
            double o1 = Indicators.Mov(index, _price, Period, MAType);

            // Stored before the next line so the second Mov call has this bar's first average
            // available in MA.
            MA[index] = o1;
            // Example: a first average of 50 and an average-of-MA of 48 give 2 * 50 - 48 = 52.
            Dema[index] = 2 * o1 - Indicators.Mov(index, MA, Period, MAType);
        }
    }
}
