/*
 * Computes a signed efficiency ratio for the price chosen by PriceType. The net change over Period
 * bars is divided by the summed absolute one-bar changes and scaled to percent. A steady move in
 * one direction gives a result near +100 or -100, and back-and-forth movement pulls it toward 0,
 * where the level lines at ±30 and 0 help read it.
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
    /// Kaufman's Efficiency Ratio
    /// </summary>
    [LevelLine(30, Color = OutputColor.Red, Style = LineStyle.Points)]
    [LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Points)]
    [LevelLine(-30, Color = OutputColor.Red, Style = LineStyle.Points)]
    [Indicator("Kaufman's Efficiency Ratio", "{AABE4F51-E0B9-409F-9A20-BA27D1806A5C}", Format = "Kaufman's Efficiency Ratio (%PriceType%,%Period%) = %KER%", IsOverlay = false,
    Description = @"
Kaufman’s Efficiency Ratio

Overview

Developed by Perry Kaufman and described in his book entitled “New Trading Systems and Methods”, the Efficiency Ratio is a measure of relative market speed to volatility. It is often used as a filter to help avoid “choppy” or flat markets and help identify smoother market trends.

The Efficiency Ratio is calculated by dividing the net change in price movement over n-periods by the sum of all bar-to-bar price changes (taken as absolute values) over those same n-periods.

Interpretation

The smoother the market is trending the greater the Efficiency Ratio. Efficiency Ratio readings around zero indicate a lot of inefficiency and “choppiness” in the market movements.

For example, the Efficiency Ratio will read +100 for an instrument that is up-trending with perfect efficiency and -100 for an instrument that is down-trending with perfect efficiency. Obviously, it is virtually impossible for an instrument to have a perfect efficiency ratio since any adverse movement against the prevailing trend direction during the time period being evaluated would decrease the efficiency ratio.

Efficiency Ratio values above +30 generally indicate a smoother uptrend while values below -30 generally indicate a smoother downtrend. However, it’s important that you experiment with these values to determine the most appropriate levels for the instrument(s) being evaluated and the trading methodology being used.
")]
    public class KaufmansEfficiencyRatioIndicator : Indicator
    {
        #region Fields
        // Price source chosen by PriceType and bound once in OnInitialize.
        IDataSeries _price;
        #endregion

        #region Parameters
        [Parameter("Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
        public int Period { get; set; }

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = SolnoTix.Algo.DataSeriesType.Close)]
        public SolnoTix.Algo.DataSeriesType PriceType { get; set; }
        #endregion

        #region Index

        [Attributes.OutputAttribute("(KER)", Color = OutputColor.Gray, Thickness = 2)]
        public IIndicatorDataSeries KER { get; set; }

        // Absolute one-bar change, kept as a series with no output attribute so All.Sum can total
        // the last Period values.
        public IIndicatorDataSeries PrevDiff { get; set; }
        #endregion

        protected override void OnInitialize()
        {
            _price = CreateSeries(PriceType);
        }

        protected override void OnCalculate(int index)
        {
            // Net change against the bar Period steps back; its sign carries the trend direction
            // into KER.
            var trendchange = _price[index] - _price[index + Period];
            PrevDiff[index] = Math.Abs(_price[index] - _price[index + 1]);
            // Path length of the window. It is never smaller in size than a net move across the
            // same steps, which keeps the ratio inside ±100.
            var pathLength = All.Sum(PrevDiff, index, Period, true);
            // Example with Period 3 and prices 100, 102, 101, 105 from oldest to newest: the net
            // change is 5 and the path is 2 + 1 + 4 = 7, so KER ≈ 71.4.
            KER[index] = (trendchange / pathLength) * 100;

        }
    }
}
