/*
 * Computes a Hull-style average in two passes. Each bar takes twice the MAType average of the
 * price over half of Period, minus the average over all of Period, and stores that in Tmp. It then
 * averages Tmp over the rounded square root of Period. With Period 20 the windows are 10, 20 and
 * 4.
 */
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using System;

namespace SolnoTix.Algo.Data.Indicators
{
    [IndicatorAttribute(
        "Moving Average - Hull",
        "{CA824AE3-E9E2-478E-8288-6D2087B390DA}", 
        IsOverlay = true, 
        Format =  "Hull MA (%PriceType%,%Period%,%MAType%) = %HMA%", 
        Description = 
@"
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
        private IDataSeries _price;

        #region Parameters

        [ParameterAttribute(
            "Period",
            ParameterType.Integer,
            DefaultValue = 20,
            MinValue = 1,
            MaxValue = 9999)]
        public int Period { get; set; }

        [ParameterAttribute(
            "Price Type",
            ParameterType.Enumeration,
            DefaultValue = DataSeriesType.Close)]
        public DataSeriesType PriceType { get; set; }

        /// <summary>
        /// One type serves all three averages, so choosing a non-weighted type changes every stage.
        /// </summary>
        [ParameterAttribute(
            "Type",
            ParameterType.Enumeration,
            DefaultValue = MovingAverageType.Weighted)]
        public MovingAverageType MAType { get; set; }

        #endregion Parameters

        #region Output Series

        [OutputAttribute(
            "(HMA)",
            Style = LineStyle.Solid,
            Thickness = 2,
            Color = OutputColor.MediumPurpleOnUp)]
        public IIndicatorDataSeries HMA { get; set; }

        #endregion Output Series

        #region Series

        /// <summary>
        /// Needs a value for each earlier bar, because the final average reads Tmp back over
        /// squaredPeriod bars.
        /// </summary>
        public IIndicatorDataSeries Tmp { get; set; }

        #endregion Series

        #region On Initialize / Calculate

        protected override void OnInitialize()
        {
            _price = CreateSeries(PriceType);
        }

        protected override void OnCalculate(int index)
        {
            // Both windows depend only on Period and are recomputed each bar; Period 1 gives 1 and
            // 1, and Period 3 gives 2 and 2.
            var wmaPeriod = (int)Normalaize(Period / 2.0);
            var squaredPeriod = (int)Normalaize(Math.Sqrt(Period));

            var wma1 = 2 * All.Mov(index, _price, wmaPeriod, MAType);
            var wma2 = All.Mov(index, _price, Period, MAType);
            Tmp[index] = wma1 - wma2;

            HMA[index] = All.Mov(index, Tmp, squaredPeriod, MAType);
        }

        /// <summary>
        /// Rounds to the nearest integer with halves going up: 2.5 gives 3 because 3 - 2.5 is not
        /// above 0.5, while 4.472 gives 4 because 5 - 4.472 exceeds 0.5. Whole numbers come back
        /// unchanged.
        /// </summary>
        private static double Normalaize(double d)
        {
            var x = Math.Ceiling(d);
            return x - d <= 0.5 ? x : Math.Floor(d);
        }

        #endregion On Initialize / Calculate
    }
}
