/*
 * Outputs, for each bar, the intercept of a linear regression over Period bars of the chosen
 * price, computed by All.LinReq with the Intercept option. The only state is the price series that
 * OnInitialize creates before OnCalculate runs.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Enums;
using Attribute = SolnoTix.Algo.Attributes;

namespace SolnoTix.Algo.Data.Indicators
{
    [Attribute.Indicator("Linear Regression Intercept Indicator",
        "{E3123B63-7B2F-47B4-BA28-6C1E7E4338C4}",
        Format = "Linear Regression Intercept=%Intercept%",
        IsOverlay = false,
        Description = "")]
    public class LinearRegressionInterceptIndicator : Indicator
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

        [Attribute.Output("Intercept", Style = LineStyle.Solid, Color = OutputColor.Green)]
        public IIndicatorDataSeries Intercept { get; set; }

        #endregion

        protected override void OnInitialize()
        {
            // Created once here. OnCalculate only reads it.
            _series = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            Intercept[index] = All.LinReq(index, _series, Period, LinearRegressionType.Intercept);
        }
    }
}
