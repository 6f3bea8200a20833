/*
 * Computes an adaptive moving average of the price chosen by PriceType. On each bar, the ratio of
 * the net move over Period bars to the sum of one-bar moves sets a smoothing factor between the
 * slow and fast constants. The new value then steps that fraction of the way from the previous
 * value toward the current price.
 */
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using System;

namespace SolnoTix.Algo.Data.Indicators
{
    /// <summary>
    /// Kaufman's Adaptive MA
    /// </summary>
    [Indicator("Moving Average - Kaufman's Adaptive (KAMA)", "{14F4AA16-CD33-486A-B194-C887B9B913AD}", Format = "Kaufman's AMA (%PriceType%,%Period%,%fsp%,%ssp%) = %Kama%", IsOverlay = true,
    Description = @"
Kaufman's Adaptive Moving Average (KAMA)

Overview

Developed by Perry Kaufman, this indicator is a moving average that automatically adjusts its speed based on market volatility.

Interpretation

The KAMA can be used in place of traditional moving averages. Please refer to the ""Moving Average"" indicator for additional details.
")]
    public class KaufmansAdaptiveMovingAverageIndicator : Indicator
    {
        #region Fields
        private IDataSeries _price;
        #endregion

        #region Parameters
        [Parameter("Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = SolnoTix.Algo.DataSeriesType.Close)]
        public SolnoTix.Algo.DataSeriesType PriceType { get; set; }

        [Parameter("Fast Smoothing Constant", ParameterType.Integer, DefaultValue = 2, MinValue = 2, MaxValue = 300)]
        public int fsp { get; set; }

        [Parameter("Slow Smoothing Constant", ParameterType.Integer, DefaultValue = 30, MinValue = 2, MaxValue = 300)]
        public int ssp { get; set; }
        #endregion

        #region Index
        [Attributes.OutputAttribute("(Kama)", Color = OutputColor.Red, Thickness = 1)]
        public IIndicatorDataSeries Kama { get; set; }

        public IIndicatorDataSeries Rocs { get; set; }
        #endregion

        protected override void OnInitialize()
        {
            _price = CreateSeries(PriceType);
        }

        protected override void OnCalculate(int index)
        {
            // Net move against the bar Period steps back; only its magnitude is used below.
            var trendchange = _price[index] - _price[index + Period];            
            // Absolute one-bar change in points, like the net move above, so the ratio stays
            // within 0..1. It is stored per bar so the sum below can cover the last Period bars.
            Rocs[index] = Math.Abs(All.Roc(index, _price, 1, Interfaces.RocMode.Points));
            var noise = All.Sum(Rocs, index, Period, true);
            // Hands If a tiny positive fallback so the division below stays defined when the
            // summed moves are not above zero.
            noise = If((noise > 0), noise, 0.000000000000000001);
            var dblER = Math.Abs(trendchange / noise);
            // With the defaults fsp = 2 and ssp = 30, these are 2/3 and 2/31 ≈ 0.065. The squared
            // blend then runs from about 0.0042 at ratio 0 to about 0.444 at ratio 1, so noisy
            // stretches barely move the average.
            var fastAlpha = (2.0 / (fsp + 1));
            var slowAlpha = (2.0 / (ssp + 1));
            var smooth = Math.Pow((dblER * (fastAlpha - slowAlpha) + slowAlpha), 2);

            var prev = All.Prev(Kama, index, 0);
            // The first If argument checks HasEnoughData for Period + 1 bars, and the raw price is
            // the seed argument. The other argument steps smooth of the way toward price: prev
            // 100, price 110 and smooth 0.1 give 101.
            Kama[index] = If((!_price.HasEnoughData(index, Period + 1)), _price[index], prev + smooth * (_price[index] - prev));

        }
    }
}
