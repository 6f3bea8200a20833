/*
 * Produces a normalized linear-regression slope for each bar and splits it into two colored point
 * series. The chosen price is averaged with SmoothPeriods and SmoothType, then All.LinRegSlope
 * over RegPeriods bars is taken of the smoothed series, multiplied by 100 and divided by the raw
 * price. LRS holds that value, and UpSlope copies it on every bar. DownSlope repeats it only where
 * it is below the previous bar's value and is NaN elsewhere.
 */
using System;
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using SolnoTix.Algo.Enums;
using Attribute = SolnoTix.Algo.Attributes;

namespace SolnoTix.Algo.Data.Indicators
{
    [Attribute.Indicator("Linear Regression Slope",
        "{AC9E8BC7-6D34-45AB-83AB-D3A0DD39EAC3}",
        Format = "Linear Reg. Slope  (%RegPeriods%,%PriceType%,%SmoothPeriods%,%SmoothType%) = %UpSlope%",
        IsOverlay = false,
        Description =
@"
Linear Regression Slope 

Overview

The Linear Regression Slope indicator calculates the slope value of theoretical regression lines which involve that bar and the previous n-1 bars (n = regression periods) for each bar loaded in the chart. (See the Linear Regression Indicator for additional details about regression lines). 

The slope values are then normalized by multiplying the raw slope values by 100 and then dividing by the price (raw slope * 100 / price). The normalization of the slope values is important when comparing markets that trade within different price ranges. The normalized slope value basically shows the percent change in price per bar of the regression (best fit) line. If the normalized slope is 0.20, then the regression line is rising at a rate of 0.20% per bar. Similarly, a normalized slope of -0.55 would indicate that the regression line is declining at the rate o 0.55% per bar.

Implementation

The Linear Regression Slope indicator allows for price selection, regression periods, smoothing of RAW price before applying the regression and selection of smoothing type.

The resulting regression slope indicator is displayed as a bi-color histogram that oscillates above and below 0.  A reference line is set at the 0 level. A rising slope (greater than its previous value 1 bar ago) is displayed in the UpSlope color, while a declining slope (lower than its previous value 1 bar ago) is displayed in the DownSlope color.
")]

    [Attribute.LevelLine(0, Style = LineStyle.Dash, Color = OutputColor.Black)]

    public class LinearRegressionSlopeIndicator : Indicator
    {
        #region Variables

        private IDataSeries _price;

        #endregion

        #region Input Parameters

        [Attribute.Parameter("Regression Periods", ParameterType.Integer, DefaultValue = 13, MinValue = 1)]
        public int RegPeriods { get; set; }

        [Attribute.Parameter("Regression Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        [Attribute.Parameter("Pre-Smoothing Price Periods", ParameterType.Integer, DefaultValue = 1, MinValue = 1)]
        public int SmoothPeriods { get; set; }

        [Attribute.Parameter("Pre-Smoothing MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType SmoothType { get; set; }

        #endregion

        #region Output Parameters

        // Carries no Output attribute, unlike UpSlope and DownSlope. It holds the normalized slope
        // for each bar.
        public IIndicatorDataSeries LRS { get; set; }

        [Attribute.Output("(Upward Slope)", Style = LineStyle.Points, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries UpSlope { get; set; }

        [Attribute.Output("(Downward Slope)", Style = LineStyle.Points, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries DownSlope { get; set; }
        #endregion

        #region Calculation members

        // Pre-smoothed price, kept per bar so the regression can read it over its window.
        public IIndicatorDataSeries SmoothData { get; set; }
        #endregion

        protected override void OnInitialize()
        {
            _price = CreateSeries(PriceType);
        }

        protected override void OnCalculate(int index)
        {
            SmoothData[index] = All.Mov(index, _price, SmoothPeriods, SmoothType);

            // Divides by the unsmoothed price rather than SmoothData. A raw slope of 0.3 on a
            // price of 60 gives 0.5, meaning 0.5 percent of price per bar.
            LRS[index] = All.LinRegSlope(index, SmoothData, RegPeriods) * 100 / _price[index];
            UpSlope[index] = LRS[index];

            // Index + 1 is the previous bar. Because the comparison is strict, an unchanged slope
            // stays only in UpSlope. A falling one, say 0.20 after 0.35, is copied here.
            DownSlope[index] = (UpSlope[index] < UpSlope[index+1]) ?  UpSlope[index] : double.NaN;
        }
    }
}
