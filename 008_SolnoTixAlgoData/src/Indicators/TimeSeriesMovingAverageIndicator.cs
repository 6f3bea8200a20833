/*
 * Plots five independent lines. Each is a linear-regression forecast value from All.LinReq over
 * its own price series and period. OnInitialize creates one price series per line from its Price
 * parameter. OnCalculate fills each output at the bar index and passes every result through
 * All.IsNaN with 0 as the second argument. The five lines share no state, so each Period/Price
 * pair can be changed without affecting the others.
 */
using SolnoTix.Algo;
using System.Linq;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;
using SolnoTix.Algo.Interfaces;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
    /// <summary>
    /// The %...% placeholders in Format match the output property names TSMA1 through TSMA5.
    /// </summary>
    [Indicator(
      "Time Series Moving Average",
      "{BD46005D-D3B5-4327-8F11-8E923547B667}",
      Format = "TS MA 1 = %TSMA1%    TS MA 2 = %TSMA2%   TS MA 3 = %TSMA3%   TS MA 4 = %TSMA4%   TS MA 5 = %TSMA5%",
      IsOverlay = true,
      Description = "A Time Series Moving Average is similar to a Simple Moving Average, except that values are derived from linear regression forecast values instead of raw values.")]
    [LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Solid)]
    public class TimeSeriesMovingAverageIndicator : Indicator
    {
        #region Private Members

        /// <summary>
        /// One source series per line, each built from its matching PriceTSMA parameter. Lines with
        /// the same price type still get separate fields.
        /// </summary>
        private IDataSeries _seriesTSMA1;
        private IDataSeries _seriesTSMA2;
        private IDataSeries _seriesTSMA3;
        private IDataSeries _seriesTSMA4;
        private IDataSeries _seriesTSMA5;

        #endregion

        #region Parameters

        /// <summary>
        /// None of the period parameters has a Min or Max in its attribute. Each is passed
        /// unchanged to All.LinReq as its period argument.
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

        [Output("TS MA 1", Color = OutputColor.Blue, Style = LineStyle.Solid)]
        public IIndicatorDataSeries TSMA1 { get; set; }

        [Output("TS MA 2", Color = OutputColor.Blue, Style = LineStyle.Solid)]
        public IIndicatorDataSeries TSMA2 { get; set; }

        [Output("TS MA 3", Color = OutputColor.Blue, Style = LineStyle.Solid)]
        public IIndicatorDataSeries TSMA3 { get; set; }

        [Output("TS MA 4", Color = OutputColor.Blue, Style = LineStyle.Solid)]
        public IIndicatorDataSeries TSMA4 { get; set; }

        [Output("TS MA 5", Color = OutputColor.Blue, Style = LineStyle.Solid)]
        public IIndicatorDataSeries TSMA5 { get; set; }

        #endregion

        #region Indicator members

        /// <summary>
        /// Price types are read only here, not per bar. Each field must be set before OnCalculate
        /// uses it.
        /// </summary>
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
            // The five calls repeat the same shape, each with its own series and period. None
            // reads another line's output, so their order does not matter.
            TSMA1[index] = All.IsNaN(All.LinReq(index, _seriesTSMA1, PeriodTSMA1, LinearRegressionType.Forecast), 0);
            TSMA2[index] = All.IsNaN(All.LinReq(index, _seriesTSMA2, PeriodTSMA2, LinearRegressionType.Forecast), 0);
            TSMA3[index] = All.IsNaN(All.LinReq(index, _seriesTSMA3, PeriodTSMA3, LinearRegressionType.Forecast), 0);
            TSMA4[index] = All.IsNaN(All.LinReq(index, _seriesTSMA4, PeriodTSMA4, LinearRegressionType.Forecast), 0);
            TSMA5[index] = All.IsNaN(All.LinReq(index, _seriesTSMA5, PeriodTSMA5, LinearRegressionType.Forecast), 0);
        }

        #endregion
    }
}
