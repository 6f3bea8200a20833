/*
 * Plots a scaled volatility measure. For each bar, it takes Indicators.StdDev of the chosen price
 * series over Periods bars, using the chosen average type, and multiplies the result by
 * StandardDeviations. The series is built once in OnInitialize and read by every OnCalculate call.
 */
namespace SolnoTix.Algo.Indicators {
    using SolnoTix.Algo.Attributes;
    using SolnoTix.Algo.Enums;
    using SolnoTix.Algo.Interfaces;

    [Indicator("Standard Deviations", "{9281D2E4-4A3C-4CB2-8F40-1A525DC8DD3A}", Format = "Standard Deviations(%Price%,%Periods%,%StandardDeviations%,%MaType%) = %StDev%", IsOverlay = false, Description = "\r\nStandard Deviations\r\n\r\nOverview:\r\nStandard Deviation is a common statistical calculation that measures volatility. Other technical indicators are often calculated using standard deviations.\r\n\r\nInterpretation:\r\nMajor highs and lows often accompany extreme volatility. High values of standard deviations indicate that the price or indicator is more volatile than usual.\r\n")]
    public class StandardDeviationsIndicator : Indicator {
        #region Private Fields

        private IDataSeries _p;

        #endregion

        #region Public Properties

        [Parameter("Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 100)]
        public int Periods { get; set; }

        /// <summary>
        /// The scale factor defaults to 2. Its range starts at 0.0001, so any in-range value never
        /// zeroes the output.
        /// </summary>
        [Parameter("StandardDeviations", ParameterType.Double, DefaultValue = 2, MinValue = 0.0001, MaxValue = 10)]
        public double StandardDeviations { get; set; }

        /// <summary>
        /// Defaults to Open, unlike the Close default on the price parameters of the other
        /// indicators here.
        /// </summary>
        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Open)]
        public DataSeriesType Price { get; set; }

        [Parameter("Moving Average Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType MaType { get; set; }

        [Output("StDev", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries StDev { get; set; }

        #endregion

        #region Protected Methods

        protected override void OnInitialize() {
            this._p = this.CreateSeries(this.Price);
        }

        protected override void OnCalculate(int index) {
            // With the default factor of 2, a StdDev of 1.5 is plotted as 3.0. The factor only
            // scales, so the line's shape follows StdDev.
            this.StDev[index] = this.Indicators.StdDev(index, this._p, this.Periods, this.MaType) * this.StandardDeviations;
        }

        #endregion
    }
}
