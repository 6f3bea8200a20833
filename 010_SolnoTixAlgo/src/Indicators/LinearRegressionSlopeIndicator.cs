using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// Linear Regression Slope 
    /// Overview
    /// The Linear Regression Slope indicator calculates the slope value of theoretical regression lines which involve that bar and the previous n-1 bars (n = regression periods) for each bar loaded in the chart. (See the Linear Regression Indicator for additional details about regression lines). 
    /// The slope values are then normalized by multiplying the raw slope values by 100 and then dividing by the price (raw slope * 100 / price). The normalization of the slope values is important when comparing markets that trade within different price ranges. The normalized slope value basically shows the percent change in price per bar of the regression (best fit) line. If the normalized slope is 0.20, then the regression line is rising at a rate of 0.20% per bar. Similarly, a normalized slope of -0.55 would indicate that the regression line is declining at the rate o 0.55% per bar.
    /// Implementation
    /// The Linear Regression Slope indicator allows for price selection, regression periods, smoothing of RAW price before applying the regression and selection of smoothing type.
    /// The resulting regression slope indicator is displayed as a bi-color histogram that oscillates above and below 0.  A reference line is set at the 0 level. A rising slope (greater than its previous value 1 bar ago) is displayed in the UpSlope color, while a declining slope (lower than its previous value 1 bar ago) is displayed in the DownSlope color.
    /// </summary>
    [Indicator("Linear Regression Slope", "{AC9E8BC7-6D34-45AB-83AB-D3A0DD39EAC3}",
        Format = "Linear Reg. Slope  (%RegPeriods%,%PriceType%,%SmoothPeriods%,%SmoothType%) = %UpSlope%",
        IsOverlay = false,
        Description = "\r\nLinear Regression Slope \r\n\r\nOverview\r\n\r\nThe Linear Regression Slope indicator calculates the slope value of theoretical regression lines which involve that bar and the previous n-1 bars (n = regression periods) for each bar loaded in the chart. (See the Linear Regression Indicator for additional details about regression lines). \r\n\r\nThe slope values are then normalized by multiplying the raw slope values by 100 and then dividing by the price (raw slope * 100 / price). The normalization of the slope values is important when comparing markets that trade within different price ranges. The normalized slope value basically shows the percent change in price per bar of the regression (best fit) line. If the normalized slope is 0.20, then the regression line is rising at a rate of 0.20% per bar. Similarly, a normalized slope of -0.55 would indicate that the regression line is declining at the rate o 0.55% per bar.\r\n\r\nImplementation\r\n\r\nThe Linear Regression Slope indicator allows for price selection, regression periods, smoothing of RAW price before applying the regression and selection of smoothing type.\r\n\r\nThe resulting regression slope indicator is displayed as a bi-color histogram that oscillates above and below 0.  A reference line is set at the 0 level. A rising slope (greater than its previous value 1 bar ago) is displayed in the UpSlope color, while a declining slope (lower than its previous value 1 bar ago) is displayed in the DownSlope color.\r\n")]
    [LevelLine(0, Style = LineStyle.Dash, Color = OutputColor.Black)]
    public class LinearRegressionSlopeIndicator : Indicator
    {
        #region Input Parameters

        // Sets the number of bars in each regression window whose slope is measured.
        [Parameter("Regression Periods", ParameterType.Integer, DefaultValue = 13, MinValue = 1)]
        public int RegPeriods { get; set; }

        [Parameter("Regression Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        [Parameter("Pre-Smoothing Price Periods", ParameterType.Integer, DefaultValue = 1, MinValue = 1)]
        public int SmoothPeriods { get; set; }

        [Parameter("Pre-Smoothing MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType SmoothType { get; set; }

        #endregion

        #region Outputs

        // Not marked as an output; it keeps the normalized slope, and UpSlope repeats it for
        // plotting.
        public IIndicatorDataSeries LRS { get; set; }

        [Output("(Upward Slope)", Color = OutputColor.Blue, Style = LineStyle.Histogram, Thickness = 1)]
        public IIndicatorDataSeries UpSlope { get; set; }

        [Output("(Downward Slope)", Color = OutputColor.Red, Style = LineStyle.Histogram, Thickness = 1)]
        public IIndicatorDataSeries DownSlope { get; set; }

        // Pre-smoothed price that feeds the regression; with SmoothPeriods 1 it follows the raw
        // price.
        public IIndicatorDataSeries SmoothData { get; set; }

        #endregion

        private IDataSeries _price;

        protected override void OnInitialize()
        {
            _price = CreateSeries(PriceType);
        }

        protected override void OnCalculate(int index)
        {
            SmoothData[index] = All.Mov(index, _price, SmoothPeriods, SmoothType);

            // The normalized slope value
            LRS[index] = (All.LinRegSlope(index, SmoothData, RegPeriods) * 100.0) / _price[index];

            UpSlope[index] = LRS[index];
            // Falls are judged against the previous bar's slope, not against zero, so a positive
            // but shrinking slope still shows in the down color; elsewhere NaN leaves a gap.
            DownSlope[index] = If(UpSlope[index].Less(UpSlope[index + 1]), UpSlope[index], double.NaN);
        }
    }
}
