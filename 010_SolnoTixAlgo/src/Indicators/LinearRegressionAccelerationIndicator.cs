using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// Linear Regression Acceleration
    /// Overview
    /// The Linear Regression Acceleration indicator calculates the change in the regression line's normalized slope on the current bar from its normalized slope from the previous bar. The normalized acceleration value is then plotted for each bar loaded in the chart.
    /// The Linear Regression Acceleration indicator calculates the change in normalized slope of the regression line from one bar to the next for each bar loaded in the chart. (See the Linear Regression Slope indicator for additional details about regression slope)
    /// If the normalized acceleration is 0.20, then the regression line's normalized slope is rising at a rate of 0.20 per bar. Similarly, a normalized slope of -0.55 would indicate that the regression line's normalized slope is declining at the rate o 0.55 per bar. For example, if the current bar's normalized slope value is 0.45 and the previous bar's normalized slope value is 0.37, then the normalized acceleration of the current bar would be calculated as 0.45 - 0.37 = 0.08.
    /// PLEASE NOTE: It's important to understand that a positive acceleration value does not equate to a positive slope value; it simply means the slope is increasing. A negative acceleration value does not equate to a negative slope value; it simply means the slope is decreasing.
    /// Implementation
    /// The Linear Regression Acceleration indicator allows for price selection, regression periods, smoothing of RAW price before applying the regression and selection of smoothing type.
    /// The resulting regression slope indicator is displayed as a bi-color histogram that oscillates above and below 0.  A reference line is set at the 0 level. A rising slope (greater than its previous value 1 bar ago) is displayed in the UpSlope color, while a declining slope (lower than its previous value 1 bar ago) is displayed in the DownSlope color.
    /// </summary>
    [Indicator("Linear Regression Acceleration", "{A1572350-98DD-45FA-8BD2-2C8AA05D2A95}",
        Format = "Linear Reg. Accel. (%RegPeriods%,%PriceType%,%SmoothPeriods%,%SmoothType%) = %PlusAcceleration%",
        IsOverlay = false,
        Description = "\r\nLinear Regression Acceleration\r\n\r\nOverview\r\n\r\nThe Linear Regression Acceleration indicator calculates the change in the regression line's normalized slope on the current bar from its normalized slope from the previous bar. The normalized acceleration value is then plotted for each bar loaded in the chart. \r\n\r\nThe Linear Regression Acceleration indicator calculates the change in normalized slope of the regression line from one bar to the next for each bar loaded in the chart. (See the Linear Regression Slope indicator for additional details about regression slope)\r\n\r\nIf the normalized acceleration is 0.20, then the regression line's normalized slope is rising at a rate of 0.20 per bar. Similarly, a normalized slope of -0.55 would indicate that the regression line's normalized slope is declining at the rate o 0.55 per bar. For example, if the current bar's normalized slope value is 0.45 and the previous bar's normalized slope value is 0.37, then the normalized acceleration of the current bar would be calculated as 0.45 - 0.37 = 0.08.\r\n\r\nPLEASE NOTE: It's important to understand that a positive acceleration value does not equate to a positive slope value; it simply means the slope is increasing. A negative acceleration value does not equate to a negative slope value; it simply means the slope is decreasing.\r\n\r\nImplementation\r\n\r\nThe Linear Regression Acceleration indicator allows for price selection, regression periods, smoothing of RAW price before applying the regression and selection of smoothing type.\r\n\r\nThe resulting regression slope indicator is displayed as a bi-color histogram that oscillates above and below 0.  A reference line is set at the 0 level. A rising slope (greater than its previous value 1 bar ago) is displayed in the UpSlope color, while a declining slope (lower than its previous value 1 bar ago) is displayed in the DownSlope color.\r\n")]
    [LevelLine(0, Style = LineStyle.Dash, Color = OutputColor.Black)]
    public class LinearRegressionAccelerationIndicator : Indicator
    {
        #region Input Parameters

        // Sets the number of bars in the regression window that gives each bar's slope.
        [Parameter("Regression Periods", ParameterType.Integer, DefaultValue = 13, MinValue = 1)]
        public int RegPeriods { get; set; }

        [Parameter("Regression Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        // The default of 1 leaves the price effectively unsmoothed before the regression.
        [Parameter("Pre-Smoothing Price Periods", ParameterType.Integer, DefaultValue = 1, MinValue = 1)]
        public int SmoothPeriods { get; set; }

        [Parameter("Pre-Smoothing MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType SmoothType { get; set; }

        #endregion

        #region Outputs

        // Holds every acceleration value; the minus series paints over it only when acceleration
        // falls.
        [Output("(Plus Acceleration)", Color = OutputColor.Blue, Style = LineStyle.Histogram, Thickness = 1)]
        public IIndicatorDataSeries PlusAcceleration { get; set; }

        [Output("(Minus Acceleration)", Color = OutputColor.Red, Style = LineStyle.Histogram, Thickness = 1)]
        public IIndicatorDataSeries MinusAcceleration { get; set; }

        // Working series: the pre-smoothed price and the normalized slope are kept so earlier bars
        // can be read back.
        public IIndicatorDataSeries SmoothData { get; set; }
        public IIndicatorDataSeries Slope { get; set; }

        #endregion

        private IDataSeries _price;

        protected override void OnInitialize()
        {
            _price = CreateSeries(PriceType);
        }

        protected override void OnCalculate(int index)
        {
            // The regression runs on this smoothed series, but the normalization below divides by
            // the raw price.
            SmoothData[index] = All.Mov(index, _price, SmoothPeriods, SmoothType);

            // The normalized slope value
            Slope[index] = (All.LinRegSlope(index, SmoothData, RegPeriods) * 100.0) / _price[index];

            // How much normalized slope changed since last bar
            PlusAcceleration[index] = Slope[index] - Slope[index + 1];

            // Compares this bar's acceleration with the previous bar's, not with zero; where it is
            // not lower, NaN leaves a gap so only the plus color shows.
            MinusAcceleration[index] = If(PlusAcceleration[index].Less(PlusAcceleration[index + 1]), PlusAcceleration[index], double.NaN);
        }
    }
}
