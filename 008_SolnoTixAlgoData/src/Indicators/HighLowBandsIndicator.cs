/*
 * Draws three lines from All.VIDYA: the top from highs, the median from closes and the bottom from
 * lows. The top and bottom share Period while the median uses half of it, and all three use the
 * same fixed scale.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [IndicatorAttribute(
        "High Low Bands",
        "{4B029ECA-E98E-4C8D-9FF4-A19F0EABBCB0}",
        Format = "High Low Bands = %HighLowBandsMedian% High Low Bands Top = %HighLowBandsTop% High Low Bands Bottom = %HighLowBandsBottom%",
        IsOverlay = false,
        Description =
            "High Low Bands consist of triangular moving averages calculated from the underling price, shifted up and down by a fixed percentage, and include a median value.")]
    public class HighLowBandsIndicator : Indicator
    {
        /// <summary>
        /// Passed as the scale argument to every VIDYA call; no parameter exposes it, so changing
        /// it changes all three lines.
        /// </summary>
        private const double DefaultScale = 0.8;

        private IDataSeries _highSeries;

        private IDataSeries _closeSeries;

        private IDataSeries _lowSeries;

        #region Output Series

        [OutputAttribute("High Low Bands Top", Style = LineStyle.Solid, Color = OutputColor.Blue)]
        public IIndicatorDataSeries HighLowBandsTop { get; set; }

        [OutputAttribute("High Low Bands Median", Style = LineStyle.Solid, Color = OutputColor.Orange)]
        public IIndicatorDataSeries HighLowBandsMedian { get; set; }

        [OutputAttribute("High Low Bands Bottom", Style = LineStyle.Solid, Color = OutputColor.DarkBlue)]
        public IIndicatorDataSeries HighLowBandsBottom { get; set; }

        #endregion Output Series

        #region Parameters

        [ParameterAttribute(
            "Period",
            ParameterType.Integer,
            DefaultValue = 14,
            MinValue = 1,
            MaxValue = 9999)]
        public int Period { get; set; }

        #endregion Parameters

        #region On Initialize / Calculate

        /// <summary>
        /// The three price series are created once here and reused by every OnCalculate call.
        /// </summary>
        protected override void OnInitialize()
        {
            _highSeries = CreateSeries(DataSeriesType.High);
            _closeSeries = CreateSeries(DataSeriesType.Close);
            _lowSeries = CreateSeries(DataSeriesType.Low);
            base.OnInitialize();
        }

        /// <summary>
        /// Each line depends only on its own price series, so nothing here forces the median to
        /// stay between the top and the bottom.
        /// </summary>
        protected override void OnCalculate(int index)
        {
            HighLowBandsTop[index] = All.VIDYA(index, _highSeries, DefaultScale, Period);
            // Period / 2 is integer division: 14 and 15 both give 7, and a Period of 1 passes 0 to
            // VIDYA.
            HighLowBandsMedian[index] = All.VIDYA(index, _closeSeries, DefaultScale, Period / 2);
            HighLowBandsBottom[index] = All.VIDYA(index, _lowSeries, DefaultScale, Period);
        }

        #endregion On Initialize / Calculate
    }
}
