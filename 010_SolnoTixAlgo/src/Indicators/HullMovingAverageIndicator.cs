/*
 * Computes the Hull average: twice a half-period average minus a full-period average, then that
 * difference averaged again over about the square root of Period. All three averages use the
 * chosen MAType on the selected price series.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
    [Indicator("Moving Average - Hull", "{CA824AE3-E9E2-478E-8288-6D2087B390DA}", Format = "Hull MA (%PriceType%,%Period%,%MAType%) = %HMA%", IsOverlay = true,
    Description = @"
Hull Moving Average

Overview

The Hull Moving Average (HMA), developed by Alan Hull, is an extremely fast and smooth moving average. In fact, the HMA almost eliminates lag altogether and manages to improve smoothing at the same time.

Interpretation

The Hull Moving Average can be used in place of traditional moving averages. Please refer to the ""Moving Average"" indicator for additional details.

Implementation

The MA Price, MA Periods, and MA Type inputs have been parameterized to allow the user full customization of the Hull Moving Average indicator.
")]
    public class HullMovingAverageIndicator : Indicator
    {
        // ReSharper disable UnusedAutoPropertyAccessor.Global

        [Parameter("Period", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }
        [Parameter("Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }
        [Parameter("Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Weighted)]
        public MovingAverageType MAType { get; set; }

        [Output("(HMA)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Violet)]
        public IIndicatorDataSeries HMA { get; set; }

        public IIndicatorDataSeries Tmp { get; set; }

        // ReSharper restore UnusedAutoPropertyAccessor.Global

        private IDataSeries _price;

        protected override void OnInitialize()
        {
            _price = CreateSeries(PriceType);
        }

        protected override void OnCalculate(int index)
        {
            // Both lengths go through Normalaize, which rounds halves up. Period 20 gives 10 and 4
            // (from a square root of 4.47), Period 3 gives 2 and 2, and Period 1 gives 1 and 1, so
            // neither length drops to 0 within the parameter range.
            var priodDivBy2 = (int)Normalaize(Period / 2.0);
            var sqrtPriod = (int)Normalaize(Math.Sqrt(Period));

            double movWithHalfPeriod = 2*All.Mov(index, _price, priodDivBy2, MAType);
            double movWithFullPeriod = All.Mov(index, _price, Period, MAType);

            // Tmp must be written for this bar before the final average over Tmp reads it.
            Tmp[index] = movWithHalfPeriod - movWithFullPeriod;
            HMA[index] = All.Mov(index, Tmp, sqrtPriod, MAType);
        }

        /// <summary>
        /// Returns the ceiling when d is within 0.5 below it, and the floor otherwise; for example,
        /// 4.5 gives 5 and 4.47 gives 4.
        /// </summary>
        private double Normalaize(double d)
        {
            var ceilling = Math.Ceiling(d);
            if (ceilling - d <= 0.5)
                return ceilling;
            return Math.Floor(d);
        }
    }
}
