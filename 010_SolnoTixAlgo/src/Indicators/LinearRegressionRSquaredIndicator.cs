/*
 * Plots the regression R-squared of one chosen price series. OnInitialize binds the series, and
 * OnCalculate writes All.LinReq's RSquared result at each index.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Linear Regression R-Squared Indicator", "{36CCEA08-0752-4FAA-B384-ECF82779A3BE}",
        Format = "Linear Regression R-Squared = %RSquared%", IsOverlay = false, Description = "")]
    public class LinearRegressionRSquaredIndicator : Indicator
    {
        #region Parameters

        /// <summary>
        /// Like the other regression indicators, this one defaults to the open price with Period 9,
        /// and Period has no declared minimum.
        /// </summary>
        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Open)]
        public DataSeriesType Price { get; set; }

        [Parameter("Period", ParameterType.Integer, DefaultValue = 9)]
        public int Period { get; set; }

        #endregion

        #region Outputs

        [Output("RSquared", Style = LineStyle.Solid, Color = OutputColor.Yellow)]
        public IIndicatorDataSeries RSquared { get; set; }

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
            // Only the LinearRegressionType argument differs from the forecast and intercept
            // indicators; the result is stored unaltered.
            RSquared[index] = All.LinReq(index, _series, Period, LinearRegressionType.RSquared);
        }

        #endregion
    }
}
