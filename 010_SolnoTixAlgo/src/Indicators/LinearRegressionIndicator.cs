/*
 * Fits a least-squares regression line over a pre-smoothed price series and draws its value at
 * each bar as two overlaid lines. OnInitialize turns the chosen Price type into a series, and
 * OnCalculate then runs three steps per bar: price to SmoothData to Line to the two outputs.
 * UpLine always carries the full line, while DownLine repeats it only on bars where the line did
 * not rise, so it draws over UpLine there and leaves gaps elsewhere.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Linear Regression Indicator", "{6860a065-0add-478f-ae9b-6e9751a9ce3d}",
        Format = "Linear Regression (%RegPeriods%,%Price%,%SmoothPeriods%,%SmoothType%) = %UpLine%",
        IsOverlay = true,
        Description = "\r\nLinear Regression Indicator\r\n\r\nOverview\r\n\r\nThe Linear Regression Indicator plots the trend of a market instrument's price over a specified length of time. The trend is determined by calculating a Linear Regression Trend Line using the least squares fit method. This method helps to minimum distance between the data points and a Linear Regression Trend Line.\r\n\r\nUnlike the straight Linear Regression Trend Line, the Linear Regression indicator plots the ending values of multiple Linear Regression trend lines. Any point along the Linear Regression Indicator will be equal to the ending value of a Linear Regression Trend line, but the result looks like a Moving Average.\r\n\r\nHowever, unlike a Moving Average, the Linear Regression Indicator does not exhibit as much delay since it is fitting a line to data points rather than averaging them. The Linear Regression Indicator is actually a forecast of the tomorrow's price plotted today. When prices are persistently higher or lower than the forecasted price, expect them to quickly return to more realistic levels. In other words, the Linear Regression Indicator shows where prices should be trading on a statistical basis and any excessive deviation from the regression line is likely to be short-lived.\r\n\r\nImplementation\r\n\r\nThe Linear Regression Indicator allows for price selection, regression periods, smoothing of RAW price before applying the regression and selection of smoothing type.\r\n\r\nIt's presented as a bi-color indicator. A rising regression line (greater than its previous value 1 bar ago) is displayed in the UpLine color, while a declining line (lower than its previous value 1 bar ago) is displayed in the DownLine color.\r\n")]
    [LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Dash)]
    public class LinearRegressionIndicator : Indicator
    {
        #region Input Parameters

        // Number of SmoothData bars that each regression fit spans at a bar.
        [Parameter("Regression Periods", ParameterType.Integer, DefaultValue = 13)]
        public int RegPeriods { get; set; }

        [Parameter("Regression Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        // Length of the moving average applied to raw price before the regression reads it.
        [Parameter("Pre-Smoothing Price Periods", ParameterType.Integer, DefaultValue = 1)]
        public int SmoothPeriods { get; set; }

        [Parameter("Pre-Smoothing MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType SmoothType { get; set; }

        #endregion

        #region Outputs

        [Output("(Upward Line)", Color = OutputColor.Blue, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries UpLine { get; set; }

        [Output("(Downward Line)", Color = OutputColor.Red, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries DownLine { get; set; }

        // Hidden intermediate series that holds the smoothed price the regression reads.
        public IIndicatorDataSeries SmoothData { get; set; }
        // Hidden series that holds the regression value at each bar, kept so the next bar can read
        // it one bar back.
        public IIndicatorDataSeries Line { get; set; }

        #endregion

        private IDataSeries _price;

        protected override void OnInitialize()
        {
            _price = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            // This must be written before LinReg runs, because the fit at this index reads
            // SmoothData including the current bar.
            SmoothData[index] = All.Mov(index, _price, SmoothPeriods, SmoothType);
            Line[index] = All.LinReg(index, SmoothData, RegPeriods);
            
            UpLine[index] = Line[index];
            // LessOrEqual yields a double, so its result is tested against 1d. For example, if
            // Line was 10.5 one bar back and is 10.4 now, DownLine is 10.4; if Line is 10.6 now,
            // DownLine is NaN and only UpLine shows.
            DownLine[index] = If(Line[index].LessOrEqual(((IAnalysisToolsUtility)All).Ref((IDataSeries)Line, index, -1)) == 1d, Line[index], double.NaN);
        }
    }
}
