/*
 * Computes a Coppock-style momentum curve from closing prices in three chained stages on each bar.
 * The close is smoothed with a simple moving average, the percent rate of change of that average
 * is taken, and the result is smoothed with an exponential moving average. SMA and ROC are
 * intermediate series that exist only so the next stage can read them, and the final value is
 * divided by 100.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{

    // The zero level line is drawn for reference only and is not used in the calculation.
    [Indicator("Coppock Curve", "{22E4FDAB-B5AC-4FC2-B47F-6D314E9EF5D7}",
        Format = "Coppock Curve (%ROCPeriod%,%MA1Period%,%MA2Period%) = %CC%",
        IsOverlay = false,
        Description =
            "\nCoppock Curve\n" +
            "\n" +
            "Overview\n" +
            "\n" +
            "The Coppock Curve was developed by Edwin Sedgwick Coppock in 1962 and featured in the November 1994 " +
            "issue of Technical Analysis of Stocks & Commodities, in the article \"The Coppock Curve\", written by Elliot Middleton:\n" +
            "\n" +
            "\"We are creatures of habit. We judge the world relative to what we have experienced. If we're shopping for a mortgage and rates have been in " +
            "the teens (as they were in the early 1980s) and then drop to 10%, we are elated. If, however, they've been at 8% and then rise to 10%, we are " +
            "disappointed. It all depends on our perspective.\n" +
            "\n" +
            "The principle of adaptation-level applies to how we judge our income levels, stock prices and virtually every other variable in our lives. Psychologically, " +
            "relativity prevails...\"\n" +
            "\n" +
            "-- Taken from Stocks & Commodities, V. 12:11 (459-462): The Coppock Curve by Elliott Middleton\n" +
            "\n" +
            "Interpretation\n" +
            "\n" +
            "The moving average is the simplest form of adaptation-level. The Coppock Curve Indicator is a longer term oscillator based on adaptation-levels, but in a different way. Oscillators usually begin by calculating a % change of current price from some previous price, where the previous price is the reference point (adaptation-level).\n" +
            "\n" +
            "Edwin Coppock reasoned that the market participants' emotional state could be quantified by summing up the % changes over the recent past to get a general sense of the market's longer term momentum.\n" +
            "\n" +
            "For example: If we compare prices relative to a year ago and we see that this month the market is up 15% over a year ago, last " +
            "month it was up 12.5% over a year ago, and 10%, 7.5% and 5% respectively the months before that, then we may gauge that the market is gaining momentum.\n" +
            "\n" +
            "Basic signals can be generated using the Coppock Curve by trading reversals from extreme levels. Looking for divergence and trend line breaks may also be useful.\n" +
            "\n" +
            "Implementation\n" +
            "\n" +
            "The default input parameters of this indicator are set based on the article in Stocks & Commodities, V. 12:11 (459-462): \"The Coppock Curve\" by Elliott Middleton. " +
            "The input levels may need to be adjusted to better fit the dynamic nature of the foreign exchange currency markets (FOREX).\n" +
            "\n" +
            "A zero line reference point has been included in this indicator as a visual reference point only.\t\t\n")]
    [LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Dot)]
    public class CoppockCurveIndicator : Indicator
    {
        #region Private Variables

        // The close series that feeds the first stage. It is created in OnInitialize before any
        // bar is calculated.
        private IDataSeries _c;

        #endregion

        #region Indicator Parameters

        /// <summary>
        /// Property that holds the ROCPeriod.
        /// </summary>
        [Parameter("ROC Periods", ParameterType.Integer, DefaultValue = 250, MinValue = 1)]
        public int ROCPeriod { get; set; }

        /// <summary>
        /// Property that holds the MA1Period.
        /// </summary>
        [Parameter("MA1 Periods", ParameterType.Integer, DefaultValue = 22, MinValue = 1)]
        public int MA1Period { get; set; }

        /// <summary>
        /// Property that holds the MA2Period.
        /// </summary>
        [Parameter("MA2 Periods", ParameterType.Integer, DefaultValue = 150, MinValue = 1)]
        public int MA2Period { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// Property that holds the Coppock Curve.
        /// </summary>
        [Output("CC", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.DeepSkyBlue)]
        public IIndicatorDataSeries CC { get; set; }

        /// <summary>
        /// Property that holds the SMA.
        /// </summary>
        public IIndicatorDataSeries SMA { get; set; }

        /// <summary>
        /// Property that holds the ROC.
        /// </summary>
        public IIndicatorDataSeries ROC { get; set; }

        #endregion

        // OnCalculate reads this series from its first call, so it must be created here.
        protected override void OnInitialize()
        {
            _c = CreateSeries(DataSeriesType.Close);
        }

        // The three stages must run in this order. Each one reads the series written by the
        // previous line at the same index, so reordering them would read a value not yet set for
        // this bar.
        protected override void OnCalculate(int index)
        {
            // Stage one: a simple moving average of the close over MA1Period bars. It is stored as
            // a series because the next stage needs its history, not just the current value.
            SMA[index] = Indicators.Mov(index, _c, MA1Period, MovingAverageType.Simple);
            // Stage two: the percent change of the smoothed close over ROCPeriod bars. Example: an
            // SMA of 110 now against 100 ROCPeriod bars earlier gives 10.
            ROC[index] = Indicators.Roc(index, SMA, ROCPeriod, RocMode.Percent);
            // Stage three: an exponential average of the ROC over MA2Period bars, divided by 100.
            // If the ROC held steady at 10, the curve would settle near 0.1.
            CC[index] = Indicators.Mov(index, ROC, MA2Period, MovingAverageType.Exponential)/100;
        }
    }
}
