/*
 * Plots a linear regression forecast of one chosen price series. OnInitialize binds the series,
 * and OnCalculate fills Forecast at each index from All.LinReq with Period and
 * LinearRegressionType.Forecast.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Linear Regression Forecast Indicator", "{108C9901-6395-4182-A14F-742B383B8940}",
        Format = "Linear Regression Forecast = %Forecast%", IsOverlay = false, Description = "")]
    public class LinearRegressionForecastIndicator : Indicator
    {
        #region Parameters

        /// <summary>
        /// Defaults to the open price and a nine-bar period; Period is passed on without a
        /// lower-bound check.
        /// </summary>
        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Open)]
        public DataSeriesType Price { get; set; }

        [Parameter("Period", ParameterType.Integer, DefaultValue = 9)]
        public int Period { get; set; }

        #endregion

        #region Outputs

        [Output("Forecast", Style = LineStyle.Solid, Color = OutputColor.Red)]
        public IIndicatorDataSeries Forecast { get; set; }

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
            // The value is stored as returned, without the All.IsNaN wrapping that the time series
            // moving average applies to the same call.
            Forecast[index] = All.LinReq(index, _series, Period, LinearRegressionType.Forecast);
        }

        #endregion
    }
}
