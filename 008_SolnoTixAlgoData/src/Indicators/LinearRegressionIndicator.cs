/*
 * Draws the end value of a least-squares regression line over RegPeriods bars of a pre-smoothed
 * price, as a line on the price chart. The price is first averaged with SmoothPeriods and
 * SmoothType, and All.LinReg is applied to that smoothed series. The result is split into two
 * outputs for coloring: UpLine always holds the line, while DownLine repeats it only where it did
 * not rise. SmoothData and Line keep per-bar state that the regression and the comparison read.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using SolnoTix.Algo.Enums;
using Attribute = SolnoTix.Algo.Attributes;

namespace SolnoTix.Algo.Data.Indicators
{
    [Attribute.Indicator("Linear Regression Indicator",
        "{6860a065-0add-478f-ae9b-6e9751a9ce3d}",
        Format = "Linear Regression (%RegPeriods%,%Price%,%SmoothPeriods%,%SmoothType%) = %UpLine%",
        IsOverlay = true,
        Description =
@"
Linear Regression Indicator

Overview

The Linear Regression Indicator plots the trend of a market instrument's price over a specified length of time. The trend is determined by calculating a Linear Regression Trend Line using the least squares fit method. This method helps to minimum distance between the data points and a Linear Regression Trend Line.

Unlike the straight Linear Regression Trend Line, the Linear Regression indicator plots the ending values of multiple Linear Regression trend lines. Any point along the Linear Regression Indicator will be equal to the ending value of a Linear Regression Trend line, but the result looks like a Moving Average.

However, unlike a Moving Average, the Linear Regression Indicator does not exhibit as much delay since it is fitting a line to data points rather than averaging them. The Linear Regression Indicator is actually a forecast of the tomorrow's price plotted today. When prices are persistently higher or lower than the forecasted price, expect them to quickly return to more realistic levels. In other words, the Linear Regression Indicator shows where prices should be trading on a statistical basis and any excessive deviation from the regression line is likely to be short-lived.

Implementation

The Linear Regression Indicator allows for price selection, regression periods, smoothing of RAW price before applying the regression and selection of smoothing type.

It's presented as a bi-color indicator. A rising regression line (greater than its previous value 1 bar ago) is displayed in the UpLine color, while a declining line (lower than its previous value 1 bar ago) is displayed in the DownLine color.
")]

    [Attribute.LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Dash)]

    public class LinearRegressionIndicator : Indicator
    {
        #region Variables

        private IDataSeries _price;

        #endregion

        #region Input Parameters

        [Attribute.Parameter("Regression Periods", ParameterType.Integer, DefaultValue = 13)]
        public int RegPeriods { get; set; }

        [Attribute.Parameter("Regression Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        [Attribute.Parameter("Pre-Smoothing Price Periods", ParameterType.Integer, DefaultValue = 1, MinValue = 1)]
        public int SmoothPeriods { get; set; }

        [Attribute.Parameter("Pre-Smoothing MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType SmoothType { get; set; }

        #endregion

        #region Output Parameters

        [Attribute.Output("(Upward Line)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Blue)]
        public IIndicatorDataSeries UpLine { get; set; }

        [Attribute.Output("(Downward Line)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Red)]
        public IIndicatorDataSeries DownLine { get; set; }
        #endregion

        #region Calculation members

        // Per-bar state without an Output attribute. The regression reads SmoothData over its
        // window, and the comparison below reads an earlier value of Line.
        public IIndicatorDataSeries SmoothData { get; set; }
        public IIndicatorDataSeries Line { get; set; }
        #endregion

        protected override void OnInitialize()
        {
            _price = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            SmoothData[index] = All.Mov(index, _price, SmoothPeriods, SmoothType);
            // Line is stored before the outputs because the comparison below reads both this bar's
            // value and an earlier one from the same series.
            Line[index] = All.LinReg(index, SmoothData, RegPeriods);

            // UpLine gets every value. DownLine is drawn over it only where the line did not rise,
            // so UpLine has no gaps.
            UpLine[index] = Line[index];
            // The <= comparison makes a flat line count as downward. Against a reference value of
            // 101.2 from All.Ref at offset -1, a line value of 101.2 is shown in DownLine, while
            // 101.3 leaves DownLine NaN.
            DownLine[index] = (Line[index] <= All.Ref(Line, index, -1)) ? Line[index] : double.NaN;
        }

    }
}
