/*
 * Outputs, for each bar, the forecast value of a linear regression over Period bars of the chosen
 * price, computed by All.LinReq with the Forecast option. No smoothing or extra state is kept
 * beyond the price series that OnInitialize creates before OnCalculate runs.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Enums;
using Attribute = SolnoTix.Algo.Attributes;

namespace SolnoTix.Algo.Data.Indicators
{
    [Attribute.Indicator("Linear Regression Forecast Indicator",
        "{108C9901-6395-4182-A14F-742B383B8940}",
        Format = "Linear Regression Forecast = %Forecast%",
        IsOverlay = false,
        Description = "")]
    public class LinearRegressionForecastIndicator : Indicator
    {
        #region Variables

        private IDataSeries _series;

        #endregion

        #region Input Parameters

        [Attribute.Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.High)]
        public DataSeriesType Price { get; set; }

        /// <summary>
        /// Window length handed to All.LinReq. Unlike the smoothing periods elsewhere, no MinValue
        /// is declared.
        /// </summary>
        [Attribute.Parameter("Period", ParameterType.Integer, DefaultValue = 9)]
        public int Period { get; set; }

        #endregion

        #region Output Parameters

        [Attribute.Output("Forecast", Style = LineStyle.Solid, Color = OutputColor.Red)]
        public IIndicatorDataSeries Forecast { get; set; }

        #endregion

        protected override void OnInitialize()
        {
            // Created once here. OnCalculate only reads it.
            _series = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            Forecast[index] = All.LinReq(index, _series, Period, LinearRegressionType.Forecast);
        }
    }
}
