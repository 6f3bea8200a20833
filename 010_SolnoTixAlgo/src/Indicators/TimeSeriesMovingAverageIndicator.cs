/*
 * Plots five independent regression forecast lines, each with its own price series and period.
 * OnInitialize binds one series per line. OnCalculate fills every output at the given index from
 * All.LinReq in forecast mode, passed through All.IsNaN with 0. The lines share no state, so
 * changing one period and price pair affects only its own output.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// The Format placeholders TSMA1 to TSMA5 name the output properties declared below.
    /// </summary>
    [LevelLine(0.0, Color = OutputColor.Black, Style = LineStyle.Solid)]
    [Indicator("Time Series Moving Average", "{BD46005D-D3B5-4327-8F11-8E923547B667}",
        Format =
            "TS MA 1 = %TSMA1%    TS MA 2 = %TSMA2%   TS MA 3 = %TSMA3%   TS MA 4 = %TSMA4%   TS MA 5 = %TSMA5%",
        IsOverlay = true,
        Description =
            @"A Time Series Moving Average is similar to a Simple Moving Average, except that values are derived from linear regression forecast values instead of raw values.")]
    public class TimeSeriesMovingAverageIndicator : Indicator
    {
        #region Parameters

        /// <summary>
        /// Periods default to 14, 20, 10, 7 and 17, and all prices default to Close. No period
        /// declares a minimum here, unlike the moving-average base, which declares MinValue 1.
        /// </summary>
        [Parameter("Period TS MA 1", ParameterType.Integer, DefaultValue = 14)]
        public int PeriodTSMA1 { get; set; }

        [Parameter("Price TS MA 1", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceTSMA1 { get; set; }

        [Parameter("Period TS MA 2", ParameterType.Integer, DefaultValue = 20)]
        public int PeriodTSMA2 { get; set; }

        [Parameter("Price TS MA 2", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceTSMA2 { get; set; }

        [Parameter("Period TS MA 3", ParameterType.Integer, DefaultValue = 10)]
        public int PeriodTSMA3 { get; set; }

        [Parameter("Price TS MA 3", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceTSMA3 { get; set; }

        [Parameter("Period TS MA 4", ParameterType.Integer, DefaultValue = 7)]
        public int PeriodTSMA4 { get; set; }

        [Parameter("Price TS MA 4", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceTSMA4 { get; set; }

        [Parameter("Period TS MA 5", ParameterType.Integer, DefaultValue = 17)]
        public int PeriodTSMA5 { get; set; }

        [Parameter("Price TS MA 5", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceTSMA5 { get; set; }

        #endregion

        #region Outputs

        /// <summary>
        /// All five outputs share the same solid blue style, so only their labels tell them apart.
        /// </summary>
        [Output("TS MA 1", Style = LineStyle.Solid, Color = OutputColor.Blue)]
        public IIndicatorDataSeries TSMA1 { get; set; }

        [Output("TS MA 2", Style = LineStyle.Solid, Color = OutputColor.Blue)]
        public IIndicatorDataSeries TSMA2 { get; set; }

        [Output("TS MA 3", Style = LineStyle.Solid, Color = OutputColor.Blue)]
        public IIndicatorDataSeries TSMA3 { get; set; }

        [Output("TS MA 4", Style = LineStyle.Solid, Color = OutputColor.Blue)]
        public IIndicatorDataSeries TSMA4 { get; set; }

        [Output("TS MA 5", Style = LineStyle.Solid, Color = OutputColor.Blue)]
        public IIndicatorDataSeries TSMA5 { get; set; }

        #endregion

        #region Private Members

        /// <summary>
        /// Each field pairs with the PriceTSMA parameter of the same number; if two lines use the
        /// same price, CreateSeries is still called once for each line.
        /// </summary>
        private IDataSeries _seriesTSMA1;
        private IDataSeries _seriesTSMA2;
        private IDataSeries _seriesTSMA3;
        private IDataSeries _seriesTSMA4;
        private IDataSeries _seriesTSMA5;

        #endregion

        #region Protected Methods

        protected override void OnInitialize()
        {
            _seriesTSMA1 = CreateSeries(PriceTSMA1);
            _seriesTSMA2 = CreateSeries(PriceTSMA2);
            _seriesTSMA3 = CreateSeries(PriceTSMA3);
            _seriesTSMA4 = CreateSeries(PriceTSMA4);
            _seriesTSMA5 = CreateSeries(PriceTSMA5);
        }

        protected override void OnCalculate(int index)
        {
            // Every line follows the same pattern; for example, TSMA4 uses _seriesTSMA4 with
            // PeriodTSMA4, which defaults to 7. Each forecast is wrapped in All.IsNaN with 0,
            // which the plain forecast indicator does not do.
            TSMA1[index] = All.IsNaN(All.LinReq(index, _seriesTSMA1, PeriodTSMA1, LinearRegressionType.Forecast), 0);
            TSMA2[index] = All.IsNaN(All.LinReq(index, _seriesTSMA2, PeriodTSMA2, LinearRegressionType.Forecast), 0);
            TSMA3[index] = All.IsNaN(All.LinReq(index, _seriesTSMA3, PeriodTSMA3, LinearRegressionType.Forecast), 0);
            TSMA4[index] = All.IsNaN(All.LinReq(index, _seriesTSMA4, PeriodTSMA4, LinearRegressionType.Forecast), 0);
            TSMA5[index] = All.IsNaN(All.LinReq(index, _seriesTSMA5, PeriodTSMA5, LinearRegressionType.Forecast), 0);
        }
        #endregion
    }
}
