/*
 * Plots the regression intercept of one chosen price series. OnInitialize binds that series, and
 * each OnCalculate fills Intercept at the index from All.LinReq in intercept mode.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Linear Regression Intercept Indicator", "{E3123B63-7B2F-47B4-BA28-6C1E7E4338C4}",
        Format = "Linear Regression Intercept=%Intercept%", IsOverlay = false, Description = "")]
    public class LinearRegressionInterceptIndicator : Indicator
    {
        #region Parameters

        /// <summary>
        /// The open price and a period of 9 are the defaults; no minimum is enforced on Period
        /// here.
        /// </summary>
        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Open)]
        public DataSeriesType Price { get; set; }

        [Parameter("Period", ParameterType.Integer, DefaultValue = 9)]
        public int Period { get; set; }

        #endregion

        #region Outputs

        [Output("Intercept", Style = LineStyle.Solid, Color = OutputColor.Green)]
        public IIndicatorDataSeries Intercept { get; set; }

        #endregion

        #region Private Members

        private IDataSeries _series;

        #endregion

        #region Protected Methods

        protected override void OnInitialize()
        {
            _series = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            // Whatever All.LinReq returns, NaN included, goes straight into the output with no
            // replacement.
            Intercept[index] = All.LinReq(index, _series, Period, LinearRegressionType.Intercept);
        }

        #endregion
    }
}
