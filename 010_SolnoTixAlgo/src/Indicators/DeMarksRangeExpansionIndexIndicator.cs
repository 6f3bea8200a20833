using System;
using System.Linq;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// DeMark's Range Expansion Index
    /// 
    /// Overview
    /// 
    /// The TD Range Expansion Index was created by Tom DeMark and described in, 'DeMark on Day Trading Options' written 
    /// by T.R. DeMark and T.R. Demark, Jr. (McGraw Hill, 1999). 
    /// 
    /// The TD REI is a market-timing oscillator that attempts to overcome problems with exponentially calculated 
    /// oscillators, such as the MACD, by being arithmetically calculated.
    /// 
    /// The TD REI typically produces values of -100 to +100; Readings of +45 or higher indicates overbought 
    /// conditions while readings -45 or lower indicate oversold conditions. 
    /// 
    /// DeMark advises against trading in extreme overbought or oversold conditions indicated by six or more bars 
    /// above or below the 45 thresholds.
    /// </summary>

    [Indicator(
        "DeMark's Range Expansion Index",
        "{2902C843-EA48-4B36-8CB3-235E293E83CB}",
        Format = "DeMark's REI (%Period%) = %DMREI%",
        Description = "DeMark's Range Expansion Index\r\n\r\n" +
            "Overview\r\n\r\n" +
            "The TD Range Expansion Index was created by Tom DeMark and described in, 'DeMark on Day Trading Options' written by T.R. DeMark and T.R. Demark, Jr. (McGraw Hill, 1999). \r\n\r\n" +
            "The TD REI is a market-timing oscillator that attempts to overcome problems with exponentially calculated oscillators, such as the MACD, by being arithmetically calculated.\r\n\r\n" +
            "The TD REI typically produces values of -100 to +100; Readings of +45 or higher indicates overbought conditions while readings -45 or lower indicate oversold conditions. \r\n\r\n" +
            "DeMark advises against trading in extreme overbought or oversold conditions indicated by six or more bars above or below the 45 thresholds.",
IsOverlay = false)]
    [LevelLine(-45, Style = LineStyle.Dot, Color = OutputColor.Red)]
    [LevelLine(45, Style = LineStyle.Dot, Color = OutputColor.Red)]
    [LevelLine(0, Style = LineStyle.Dot, Color = OutputColor.Black)]
    public class DeMarksRangeExpansionIndexIndicator : Indicator
    {
        #region Public properties

        /// <summary>
        /// Number of bars summed in both the numerator and the denominator of the index.
        /// </summary>
        [Parameter("Period", ParameterType.Integer, DefaultValue = 5, MinValue = 1, MaxValue = 100)]
        public int Period { get; set; }

        [Output("(TDREI)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Olive)]
        public IIndicatorDataSeries DMREI { get; set; }

        /// <summary>
        /// Unplotted series holding the signed range movement, which is zeroed when the bar fails
        /// the overlap test.
        /// </summary>
        public IIndicatorDataSeries TD6 { get; set; }
        /// <summary>
        /// Unplotted series holding the absolute range movement that is used as the denominator.
        /// </summary>
        public IIndicatorDataSeries TD7 { get; set; }

        #endregion

        private IDataSeries _h;
        private IDataSeries _l;
        private IDataSeries _c;

        protected override void OnInitialize()
        {
            // initialize indicator here
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
            _c = CreateSeries(DataSeriesType.Close);
        }

        protected override void OnCalculate(int index)
        {
            // Ref is called with negative offsets, apparently to read earlier bars such as two,
            // five or six bars back; the exact convention is set by the utility.
            var tools = (IAnalysisToolsUtility)All;

            var upRev = _h[index] - tools.Ref(_h, index, -2);
            var lwrRev = _l[index] - tools.Ref(_l, index, -2);

            // Each test also passes the prices it compares to Valid, so that a test involving any
            // NaN price, as on the first bars, counts as false instead of passing.
            var high1 = Valid(_h[index] >= tools.Ref(_l, index, -5) || _h[index] >= tools.Ref(_l, index, -6), _h[index], tools.Ref(_l, index, -5), tools.Ref(_l, index, -6));
            var high2 = Valid(tools.Ref(_h, index, -2) >= tools.Ref(_c, index, -7) || tools.Ref(_h, index, -2) >= tools.Ref(_c, index, -8), tools.Ref(_h, index, -2), tools.Ref(_c, index, -7), tools.Ref(_c, index, -8));

            var low1 = Valid(_l[index] <= tools.Ref(_h, index, -5) || _l[index] <= tools.Ref(_h, index, -6), _l[index], tools.Ref(_h, index, -5), tools.Ref(_h, index, -6));
            var low2 = Valid(tools.Ref(_l, index, -2) <= tools.Ref(_c, index, -7) || tools.Ref(_l, index, -2) <= tools.Ref(_c, index, -8), tools.Ref(_l, index, -2), tools.Ref(_c, index, -7), tools.Ref(_c, index, -8));

            // The movement is counted only when both a high and a low condition hold; otherwise
            // the bar adds 0 to the numerator but still adds its full absolute movement to the
            // denominator.
            var div = Valid((high1 || high2) && (low1 || low2), _h[index], tools.Ref(_l, index, -5), tools.Ref(_l, index, -6), tools.Ref(_h, index, -2), tools.Ref(_c, index, -7), tools.Ref(_c, index, -8), _l[index]);

            TD6[index] = div ? upRev + lwrRev : 0;
            TD7[index] = Math.Abs(upRev) + Math.Abs(lwrRev);
            // Because TD6 is never larger in size than TD7 on the same bar, the index stays within
            // -100 to +100. If every summed TD7 is 0, the division gives NaN.
            DMREI[index] = 100 * ((IMathUtility)All).Sum(TD6, index, Period, true) / ((IMathUtility)All).Sum(TD7, index, Period, true);
        }

        /// <summary>
        /// Returns the condition only when none of the supplied prices is NaN; otherwise it always
        /// returns false.
        /// </summary>
        static bool Valid(bool condition, params double[] members)
        {
            return members.Any(double.IsNaN) ? false : condition;
        }
    }
}
