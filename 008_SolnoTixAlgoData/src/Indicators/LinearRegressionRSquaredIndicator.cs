/*
 * Outputs, for each bar, the R-squared of a linear regression over Period bars of the chosen
 * price, computed by All.LinReq with the RSquared option. The only state is the price series that
 * OnInitialize creates before OnCalculate runs.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using SolnoTix.Algo.Enums;
using Attribute = SolnoTix.Algo.Attributes;

namespace SolnoTix.Algo.Data.Indicators
{
    [Attribute.Indicator("Linear Regression R-Squared Indicator",
        "{36CCEA08-0752-4FAA-B384-ECF82779A3BE}",
        Format = "Linear Regression R-Squared = %RSquared%",
        IsOverlay = false,
        Description = "")]
    public class LinearRegressionRSquaredIndicator : Indicator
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

        [Attribute.Output("RSquared", Style = LineStyle.Solid, Color = OutputColor.Yellow)]
        public IIndicatorDataSeries RSquared { get; set; }

        #endregion

        protected override void OnInitialize()
        {
            // Created once here. OnCalculate only reads it.
            _series = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            RSquared[index] = All.LinReq(index, _series, Period, LinearRegressionType.RSquared);
        }

    }
}
