/*
 * Computes the Moving Slope Rate of Change. For each bar, a least-squares regression slope of the
 * chosen price over Period bars is stored in LinRegLine. The rate of change of that slope series
 * over the same Period is then written to the plotted Msroc output. OnInitialize creates the price
 * series once, and OnCalculate must write LinRegLine[index] before the Roc call reads it.
 */
using System.Linq;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Moving Slope Rate of Change",
        "{058099b6-e75c-43ad-bf03-79b8848ec949}",
        IsOverlay = false,
        Format = "Moving Slope ROC (%PriceType%,%Period%) = %MSROC%",
        Description =
            @"
Moving Slope Rate of Change

Overview

The Moving Slope Rate of Change (MSROC) Indicator is discussed in the Two Moving Function Hybrids article written by William Rafter in the September 2005 issue of Technical Analysis of Stocks and Commodities magazine.

The MSROC is created by first calculating the linear regression slope over n-periods using the least squares fit method and then calculating the ROC of that regression line.

Because of the use of the linear regression slope rather than raw price, it is smoother and more responsive than the Rate of Change (ROC) indicator.

Interpretation

Trading opportunities are derived from the MSROC crossing above and below the zero line.
")]
    [LevelLine(0.0, Color = OutputColor.Black, Style = LineStyle.Dash)]
    public class MovingSlopeRateofChangeIndicator : Indicator
    {
        private IDataSeries _price;

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        [Parameter("Period", ParameterType.Integer, DefaultValue = 25)]
        public int Period { get; set; }

        [Output("(MSROC)", Color = OutputColor.Violet, Style = LineStyle.Solid, Thickness = 2)]
        public IIndicatorDataSeries Msroc { get; set; }

        /// <summary>
        /// Despite its name this holds the regression slope for each bar, not points on a line; it
        /// is not plotted and only feeds the Roc step.
        /// </summary>
        public IIndicatorDataSeries LinRegLine { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(PriceType);
        }

        protected override void OnCalculate(int index)
        {
            // All.LinRegSlope receives the bar index, the price series and Period, and its result
            // becomes the input series for the rate of change.
            LinRegLine[index] = All.LinRegSlope(index, _price, Period);
            // The change is taken over the same Period as the slope, in RocMode.Points, so the
            // output follows how the slope moves rather than price itself, and the zero level line
            // marks where that change flips sign.
            Msroc[index] = All.Roc(index, LinRegLine, Period, RocMode.Points);
        }
    }
}
