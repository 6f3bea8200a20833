/*
 * Plots the bar-to-bar change of a normalized linear-regression slope. The chosen price is first
 * averaged with SmoothPeriods and SmoothType. A regression slope over RegPeriods bars is then
 * taken of that smoothed series and scaled to a percentage of the raw price. The difference from
 * the previous bar's slope is the acceleration. PlusAcceleration carries every value, while
 * MinusAcceleration repeats it only on bars where it fell, so the two outputs can be drawn in
 * different colors.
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
    [Attribute.Indicator("Linear Regression Acceleration",
        "{A1572350-98DD-45FA-8BD2-2C8AA05D2A95}",
        Format =  "Linear Reg. Accel. (%RegPeriods%,%PriceType%,%SmoothPeriods%,%SmoothType%) = %PlusAcceleration%",
        IsOverlay = false,
        Description = 
@"
Linear Regression Acceleration

Overview

The Linear Regression Acceleration indicator calculates the change in the regression line's normalized slope on the current bar from its normalized slope from the previous bar. The normalized acceleration value is then plotted for each bar loaded in the chart. 

The Linear Regression Acceleration indicator calculates the change in normalized slope of the regression line from one bar to the next for each bar loaded in the chart. (See the Linear Regression Slope indicator for additional details about regression slope)

If the normalized acceleration is 0.20, then the regression line's normalized slope is rising at a rate of 0.20 per bar. Similarly, a normalized slope of -0.55 would indicate that the regression line's normalized slope is declining at the rate o 0.55 per bar. For example, if the current bar's normalized slope value is 0.45 and the previous bar's normalized slope value is 0.37, then the normalized acceleration of the current bar would be calculated as 0.45 - 0.37 = 0.08.

PLEASE NOTE: It's important to understand that a positive acceleration value does not equate to a positive slope value; it simply means the slope is increasing. A negative acceleration value does not equate to a negative slope value; it simply means the slope is decreasing.

Implementation

The Linear Regression Acceleration indicator allows for price selection, regression periods, smoothing of RAW price before applying the regression and selection of smoothing type.

The resulting regression slope indicator is displayed as a bi-color histogram that oscillates above and below 0.  A reference line is set at the 0 level. A rising slope (greater than its previous value 1 bar ago) is displayed in the UpSlope color, while a declining slope (lower than its previous value 1 bar ago) is displayed in the DownSlope color.
")]

    [Attribute.LevelLine(0, Style = LineStyle.Dash, Color = OutputColor.Black)]

    public class LinearRegressionAccelerationIndicator : Indicator
    {
        #region Variables

        // Raw price series picked by PriceType. It feeds the smoothing and is also the divisor
        // that normalizes the slope.
        private IDataSeries _price;

        #endregion

        #region Input Parameters

        [Attribute.Parameter("Regression Periods", ParameterType.Integer, DefaultValue = 13, MinValue = 1)]
        public int RegPeriods { get; set; }

        [Attribute.Parameter("Regression Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        // The default of 1 makes the pre-smoothing average span a single bar.
        [Attribute.Parameter("Pre-Smoothing Price Periods", ParameterType.Integer, DefaultValue = 1, MinValue = 1)]
        public int SmoothPeriods { get; set; }

        [Attribute.Parameter("Pre-Smoothing MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType SmoothType { get; set; }

        #endregion

        #region Output Parameters

        [Attribute.Output("(Plus Acceleration)", Style = LineStyle.Points, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries PlusAcceleration { get; set; }

        [Attribute.Output("(Minus Acceleration)", Style = LineStyle.Points, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries MinusAcceleration { get; set; }
        #endregion

        #region Calculation members

        // Per-bar state without an Output attribute. SmoothData is the pre-smoothed price, and
        // Slope is the normalized slope that the next bar reads back.
        public IIndicatorDataSeries SmoothData { get; set; }
        public IIndicatorDataSeries Slope { get; set; }
        #endregion

        protected override void OnInitialize()
        {
            _price = CreateSeries(PriceType);
        }

        protected override void OnCalculate(int index)
        {
            SmoothData[index] = All.Mov(index, _price, SmoothPeriods, SmoothType);
            // Multiplying by 100 and dividing by price gives the slope as a percent of price per
            // bar: a raw slope of 0.5 on a price of 200 becomes 0.25.
            Slope[index] = All.LinRegSlope(index, SmoothData, RegPeriods) * 100 / _price[index];

            // Index + 1 is the bar before this one, so this is the current slope minus the
            // previous slope. For example, 0.30 after 0.25 gives 0.05.
            PlusAcceleration[index] = Slope[index] - Slope[index + 1];
            // Only bars whose acceleration is strictly below the previous bar's get a value here.
            // All other bars are set to NaN, so an unchanged or rising acceleration appears only
            // in PlusAcceleration.
            MinusAcceleration[index] = (PlusAcceleration[index] < PlusAcceleration[index+1]) 
                ? PlusAcceleration[index] : double.NaN;
        }
    }
}
