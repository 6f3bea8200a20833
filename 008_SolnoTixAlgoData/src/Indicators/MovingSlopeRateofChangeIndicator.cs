/*
 * Computes the moving slope rate of change. Each bar first stores a rolling least-squares
 * regression slope of the chosen price, then the percent rate of change of that slope series,
 * drawn in its own pane around a dotted zero line.
 */
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

// ReSharper disable All

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Moving Slope Rate of Change", "{058099b6-e75c-43ad-bf03-79b8848ec949}",
        Format = "Moving Slope ROC (%PriceType%,%Period%) = %MSROC%", IsOverlay = false,
        Description = "\nMoving Slope Rate of Change\n\nOverview\n\nThe Moving Slope Rate of Change (MSROC) Indicator is discussed in the Two Moving Function Hybrids article written by William Rafter in the September 2005 issue of Technical Analysis of Stocks and Commodities magazine.\n\nThe MSROC is created by first calculating the linear regression slope over n-periods using the least squares fit method and then calculating the ROC of that regression line.\n\nBecause of the use of the linear regression slope rather than raw price, it is smoother and more responsive than the Rate of Change (ROC) indicator.\n\nInterpretation\n\nTrading opportunities are derived from the MSROC crossing above and below the zero line.\n"
        )]

    [LevelLine(0, Style = LineStyle.Dot, Color = OutputColor.Black)]
    public class MovingSlopeRateofChangeIndicator : Indicator
    {
        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        /// <summary>
        /// One Period serves both as the regression window and as the rate-of-change lookback.
        /// Unlike the period parameters of the RSI indicator, it sets no MinValue.
        /// </summary>
        [Parameter("Period", ParameterType.Integer, DefaultValue = 25)]
        public int Period { get; set; }

        [Output("(MSROC)",
            Style = LineStyle.Solid, Color = OutputColor.LightBlue,
            Thickness = 2)]
        public IIndicatorDataSeries Msroc { get; set; }

        /// <summary>
        /// Holds the slope for each bar. It has no Output attribute and exists so that All.Roc can
        /// look back over earlier slope values.
        /// </summary>
        public IIndicatorDataSeries LinRegLine { get; set; }

        private IDataSeries _price;

        protected override void OnInitialize()
        {
            _price = CreateSeries(PriceType);
        }

        protected override void OnCalculate(int index)
        {
            LinRegLine[index] = All.LinRegSlope(index, _price, Period);
            // Computes the percent change of the slope series over Period bars, with
            // RocMode.Percent selecting a percentage. It reads LinRegLine, so this bar's slope
            // must be stored first.
            Msroc[index] = All.Roc(index, LinRegLine, Period, RocMode.Percent);
        }

    }
}
