/*
 * Plots the percent rate of change of a chosen price series. Each bar's value comes from
 * Indicators.Roc over Period bars in RocMode.Percent, reading a series built once in OnInitialize.
 */
namespace SolnoTix.Algo.Indicators {
    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Interfaces;

    [Indicator("Price Rate of Change Oscillator", "{350C5DBC-B6B7-44CD-8547-D08641017F31}", Format = "Price ROC (%Period%) = %Result%", IsOverlay = false, Description = "Price Rate of Change\r\n\r\nOverview:\r\nThe Price ROC shows the difference between the current price and the price one or more periods in the past.\r\n\r\nInterpretation:\r\nA 12-day Price ROC is most often used as an overbought/oversold indicator.")]
    public class PriceROCIndicator : Indicator {
        private IDataSeries _barSeries;

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType {
            get; set;
        }

        /// <summary>
        /// The range is 1 to 200 with a default of 12, so the lookback handed to Roc is never zero.
        /// </summary>
        [Parameter("Periods", ParameterType.Integer, DefaultValue = 12, MinValue = 1, MaxValue = 200)]
        public int Period {
            get; set;
        }

        [Output("Price ROC", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkRed)]
        public IIndicatorDataSeries Result {
            get; set;
        }

        protected override void OnInitialize() {
            this._barSeries = this.CreateSeries(this.PriceType);
        }

        protected override void OnCalculate(int index) {
            // Percent mode is fixed here; no parameter switches Roc to another mode.
            this.Result[index] = this.Indicators.Roc(index, this._barSeries, this.Period, RocMode.Percent);
        }
    }
}
