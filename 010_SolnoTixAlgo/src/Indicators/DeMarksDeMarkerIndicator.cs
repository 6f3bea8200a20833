using System.Linq;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// DeMark's DeMarker I
    /// 
    /// Overview
    /// 
    /// The TD DeMarker I is designed to overcome the common shortcomings of traditional overbought / oversold 
    /// indicators. The DeMarker I helps identify potential price bottoms and tops by making price comparisons 
    /// from one bar to the next and measuring the level of price demand. 
    /// 
    /// TD DeMarker I should be interpreted as other overbought / oversold indicators such as RSI with the levels 
    /// of 30 and 70.		
    /// </summary>

    [Indicator(
        "DeMark's DeMarker I",
        "{C9B4B8C1-50E5-4754-9D36-2002E00EFD34}",
        Format = "DeMark's DeMarker I (%Period%) = %DeMarker%",
        Description = "\r\nDeMark's DeMarker I\r\n\r\n" +
            "Overview\r\n\r\n" +
            "The TD DeMarker I is designed to overcome the common shortcomings of traditional overbought / oversold indicators. The DeMarker I helps identify potential price bottoms and tops by making price comparisons from one bar to the next and measuring the level of price demand. \r\n\r\n" +
            "TD DeMarker I should be interpreted as other overbought / oversold indicators such as RSI with the levels of 30 and 70.\t\t\r\n",
IsOverlay = false
    )]

    [LevelLine(30, Style = LineStyle.Dash, Color = OutputColor.Red)]
    [LevelLine(70, Style = LineStyle.Dash, Color = OutputColor.Red)]
    public class DeMarksDeMarkerIndicator : Indicator
    {
        #region Public properties

        /// <summary>
        /// Number of bars summed for both the up and the down movement in the ratio.
        /// </summary>
        [Parameter("Period", ParameterType.Integer, DefaultValue = 13, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        [Output("DeMarker I", Color = OutputColor.Green, Thickness = 2, Style = LineStyle.Solid)]
        public IIndicatorDataSeries DeMarker { get; set; }

        /// <summary>
        /// Unplotted series holding how far the high rose over the previous bar, or 0 if it did not
        /// rise; the sums in the ratio read earlier bars of it.
        /// </summary>
        public IIndicatorDataSeries highm { get; set; }
        /// <summary>
        /// Unplotted series holding how far the low fell below the previous bar, or 0 if it did not
        /// fall.
        /// </summary>
        public IIndicatorDataSeries lowm { get; set; }

        #endregion

        private IDataSeries _h;
        private IDataSeries _l;

        protected override void OnInitialize()
        {
            _h = CreateSeries(DataSeriesType.High);
            _l = CreateSeries(DataSeriesType.Low);
       }

        /// <summary>
        /// Index + 1 is the previous bar. Both movement series have to be written before the ratio,
        /// because the sums include the current bar.
        /// </summary>
        protected override void OnCalculate(int index)
        {
            var h = _h[index];
            var p = _h[index + 1];
            highm[index] = h > p ? h - p : 0;

            var l = _l[index];
            var lp = _l[index + 1];
            lowm[index] = l < lp ? lp - l : 0;

            // The result always lies between 0 and 100. Example: up moves summing to 3 and down
            // moves summing to 1 give 100 * 3 / 4 = 75. If neither side moved over the whole
            // period, the division is 0 / 0 and the value is NaN.
            DeMarker[index] = 100 * MathUtility.Sum(highm, index, Period, true) / (MathUtility.Sum(lowm, index, Period, true) + MathUtility.Sum(highm, index, Period, true));
        }
    }
}
