/*
 * Computes an adaptive moving average whose speed follows how directional recent price movement
 * has been. Each OnCalculate call compares the net price change over Period with the summed
 * one-bar moves, turns that efficiency ratio into a squared smoothing constant between the slow
 * and fast limits, and moves the prior KAMA toward the current price by that amount.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

using Math = System.Math;

namespace SolnoTix.Algo.Indicators
{
    /// <summary>
    /// Kaufman's Adaptive Moving Average (KAMA)
    /// </summary>
    [Indicator("Moving Average - Kaufman's Adaptive (KAMA)", "{14F4AA16-CD33-486A-B194-C887B9B913AD}",
    Format = "Kaufman's AMA (%PriceType%,%Period%,%fsp%,%ssp%) = %Kama%",
    IsOverlay = true,
    Description = @"
Kaufman's Adaptive Moving Average (KAMA)

Overview

Developed by Perry Kaufman, this indicator is a moving average that automatically adjusts its speed based on market volatility.

Interpretation

The KAMA can be used in place of traditional moving averages. Please refer to the ""Moving Average"" indicator for additional details.
")]
    public class KaufmansAdaptiveMovingAverageIndicator : Indicator
    {
        private IDataSeries _price;

        /// <summary>
        /// Period sets both the net-change span and the number of one-bar moves summed as noise.
        /// </summary>
        [Parameter("Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
        public int Period
        { get; set; }        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]

        public DataSeriesType PriceType
        { get; set; }

        /// <summary>
        /// fsp and ssp become smoothing constants 2/(n+1); with the defaults of 2 and 30 these are
        /// about 0.667 and 0.0645.
        /// </summary>
        [Parameter("Fast Smoothing Constant", ParameterType.Integer, DefaultValue = 2, MinValue = 2, MaxValue = 300)]
        public int fsp
        { get; set; }

        [Parameter("Slow Smoothing Constant", ParameterType.Integer, DefaultValue = 30, MinValue = 2, MaxValue = 300)]
        public int ssp
        { get; set; }

        [Output("(Kama)", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
        public IIndicatorDataSeries Kama
        {
            get;
            set;
        }

        public IIndicatorDataSeries Rocs
        { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(PriceType);
        }

        protected override void OnCalculate(int index)
        {
            double diff = _price[index] - _price[index + Period];

            Rocs[index] = Math.Abs(All.Roc(index, _price, 1, RocMode.Points));
            double noise = All.Sum(Rocs, index, Period, true);
            // When the summed noise is zero, this tiny floor replaces it so the division below
            // stays finite.
            noise = If(noise > 0, noise, 1e-18);
            var enoise = Math.Abs(diff / noise);
            double fsc = (2.0 / (fsp + 1));
            double ssc = (2.0 / (ssp + 1));
            double cst = enoise * (fsc - ssc) + ssc;
            // Squaring makes the speed fall off sharply as efficiency drops. With the defaults, a
            // ratio of 1 gives about 0.444 and a ratio of 0 gives about 0.0042.
            double sc = Math.Pow(cst, 2);
            double arg1 = All.Prev(Kama, index, 0);

            // Until Period + 1 values exist, the output is seeded with the raw price. After that,
            // each value moves the prior KAMA a fraction sc of the way toward the price.
            Kama[index] = If(!_price.HasEnoughData(index, Period + 1), _price[index], arg1 + sc * (_price[index] - arg1));
        }
    }
}
