using System.Linq;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// Coppock Curve
    /// 
    /// Overview
    /// 
    /// The Coppock Curve was developed by Edwin Sedgwick Coppock in 1962 and featured 
    /// in the November 1994 issue of
    /// Technical Analysis of Stocks & Commodities, in the article "The Coppock Curve", written by Elliot Middleton:
    /// 
    ///  "We are creatures of habit. We judge the world relative to what we have experienced. 
    ///  If we're shopping for a mortgage and rates have been in the teens (as they were in the early 1980s) 
    ///  and then drop to 10%, we are elated. If, however, they've been at 8% and then rise to 10%, we 
    ///  are disappointed. It all depends on our perspective.
    /// 
    ///  The principle of adaptation-level applies to how we judge our income levels, stock prices and 
    ///  virtually every other variable in our lives. Psychologically, relativity prevails..."
    /// 
    /// -- Taken from Stocks & Commodities, V. 12:11 (459-462): The Coppock Curve by Elliott Middleton
    /// 
    /// Interpretation
    /// 
    /// The moving average is the simplest form of adaptation-level. The Coppock Curve Indicator is a longer term 
    /// oscillator based on adaptation-levels, but in a different way. Oscillators usually begin by calculating a 
    /// % change of current price from some previous price, where the previous price is the reference point 
    /// (adaptation-level).
    /// 
    /// Edwin Coppock reasoned that the market participants' emotional state could be quantified by summing up the 
    /// % changes over the recent past to get a general sense of the market's longer term momentum.
    /// 
    /// For example: If we compare prices relative to a year ago and we
    /// see that this month the market is up 15% over a year ago, last month it was up 12.5% over a year 
    /// ago, and 10%, 7.5% and 5% respectively the months before that, then we may gauge that the market is 
    /// gaining momentum.
    /// 
    /// Basic signals can be generated using the Coppock Curve by trading reversals from extreme levels. Looking 
    /// for divergence and trend line breaks may also be useful.
    /// 
    /// Implementation
    /// 
    /// The default input parameters of this indicator are set based on the article in Stocks & Commodities, 
    /// V. 12:11 (459-462): "The Coppock Curve" by Elliott Middleton. The input levels may need to be adjusted to better 
    /// fit the dynamic nature of the foreign exchange currency markets (FOREX).
    /// 
    /// A zero line reference point has been included in this indicator as a visual reference point only.		
    /// 
    /// </summary>

    [Indicator(
        "Coppock Curve",
        "{22E4FDAB-B5AC-4FC2-B47F-6D314E9EF5D7}",
        Format = "Coppock Curve (%ROCPeriod%,%MA1Period%,%MA2Period%) = %CC%",
        IsOverlay = false,
        Description = "\r\nCoppock Curve\r\n\r\n" +
            "Overview\r\n\r\n" +
            "The Coppock Curve was developed by Edwin Sedgwick Coppock in 1962 and featured in the November 1994 issue of Technical Analysis of Stocks & Commodities, in the article \"The Coppock Curve\", written by Elliot Middleton:\r\n\r\n" +
            "\"We are creatures of habit. We judge the world relative to what we have experienced. If we're shopping for a mortgage and rates have been in the teens (as they were in the early 1980s) and then drop to 10%, we are elated. If, however, they've been at 8% and then rise to 10%, we are disappointed. It all depends on our perspective.\r\n\r\n" +
            "The principle of adaptation-level applies to how we judge our income levels, stock prices and virtually every other variable in our lives. Psychologically, relativity prevails...\"\r\n\r\n" +
            "-- Taken from Stocks & Commodities, V. 12:11 (459-462): The Coppock Curve by Elliott Middleton\r\n\r\n" +
            "Interpretation\r\n\r\n" +
            "The moving average is the simplest form of adaptation-level. The Coppock Curve Indicator is a longer term oscillator based on adaptation-levels, but in a different way. Oscillators usually begin by calculating a % change of current price from some previous price, where the previous price is the reference point (adaptation-level).\r\n\r\n" +
            "Edwin Coppock reasoned that the market participants' emotional state could be quantified by summing up the % changes over the recent past to get a general sense of the market's longer term momentum.\r\n\r\n" +
            "For example: If we compare prices relative to a year ago and we see that this month the market is up 15% over a year ago, last month it was up 12.5% over a year ago, and 10%, 7.5% and 5% respectively the months before that, then we may gauge that the market is gaining momentum.\r\n\r\n" +
            "Basic signals can be generated using the Coppock Curve by trading reversals from extreme levels. Looking for divergence and trend line breaks may also be useful.\r\n\r\n" +
            "Implementation\r\n\r\n" +
            "The default input parameters of this indicator are set based on the article in Stocks & Commodities, V. 12:11 (459-462): \"The Coppock Curve\" by Elliott Middleton. The input levels may need to be adjusted to better fit the dynamic nature of the foreign exchange currency markets (FOREX).\r\n\r\n" +
            "A zero line reference point has been included in this indicator as a visual reference point only.\t\t\r\n")]

[LevelLine(0, Style = LineStyle.Dash, Color = OutputColor.Black)]
    public class CoppockCurveIndicator : Indicator
    {
        #region Public properties

        // Number of bars back that the rate of change compares the smoothed close against; with
        // the default of 250 the curve has no meaningful value until MA1Period plus 250 bars
        // exist.
        [Parameter("ROC Periods", ParameterType.Integer, DefaultValue = 250, MinValue = 1)]
        public int ROCPeriod { get; set; }

        [Parameter("MA1 Periods", ParameterType.Integer, DefaultValue = 22, MinValue = 1)]
        public int MA1Period { get; set; }
        
        [Parameter("MA2 Periods", ParameterType.Integer, DefaultValue = 150, MinValue = 1)]
        public int MA2Period { get; set; }

        // The plotted curve, stored as a fraction rather than a percent because the last step
        // divides the smoothed percent change by 100.
        [Output("CC", Color = OutputColor.Aqua, Thickness = 2, Style = LineStyle.Solid)]
        public IIndicatorDataSeries CC { get; set; }

        // Intermediate series with no Output attribute, so it is not plotted; it holds the simple
        // average of the close that ROC reads from.
        public IIndicatorDataSeries SMA { get; set; }
        // Percent rate of change of SMA, kept as a series so the exponential average in the last
        // step can read earlier bars of it.
        public IIndicatorDataSeries ROC { get; set; }

        #endregion

        private IDataSeries _c;

        protected override void OnInitialize()
        {
            _c = CreateSeries(DataSeriesType.Close);
        }

        // The three steps must run in this order for each index, because ROC reads the SMA value
        // just written at this index and CC reads the ROC value just written. Example with
        // defaults: a 22-bar average of the close, its percent change over 250 bars, then a
        // 150-bar exponential average of that change divided by 100, so a smoothed change of 12.5
        // percent plots as 0.125.
        protected override void OnCalculate(int index)
        {
            SMA[index] = Indicators.Mov(index, _c, MA1Period, MovingAverageType.Simple);
            ROC[index] = Indicators.Roc(index, SMA, ROCPeriod, RocMode.Percent);
            // The division by 100 sets the plotted scale; the zero level line is unaffected, but
            // any other reference level would have to be given as a fraction.
            CC[index] = Indicators.Mov(index, ROC, MA2Period, MovingAverageType.Exponential) / 100;
        }
    }
}
