/*
 * Computes a relative volatility index. It works like an RSI, but the amount credited to the up or
 * down side on each bar is the simple-average standard deviation of price over StDevPer bars
 * rather than the size of the change. The direction of the bar-to-bar change decides which of
 * RviR1 and RviR2 receives that amount. Both are smoothed with All.Wilders over Tpr bars before
 * the ratio is scaled to 0 to 100.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;
using System;

namespace SolnoTix.Algo.Indicators
{
    [LevelLine(60, Style = LineStyle.Dash, Color = OutputColor.Red)]
    [LevelLine(50, Style = LineStyle.Dash, Color = OutputColor.Grey)]
    [LevelLine(40, Style = LineStyle.Dash, Color = OutputColor.Red)]
    [Indicator("Relative Volatility Index (RVI)", "{f91521a4-f5b2-43b2-a6c2-bbb58a416300}", Format = "Relative Volatility Index (RVI) (%Price%,%stdevper%,%tpr%) = %RVIndex%", IsOverlay = false, Description = @"
Relative Volatility Index (RVI)

Overview

The Relative Volatility Index (RVI) was developed by Donald Dorsey. It was originally introduced in the June 1993 issue of Technical Analysis of Stocks and Commodities magazine (TASC).  A revision to the indicator was discussed in the September 1995 issue.

The RVI is very similar to the Relative Strength Index (RSI) index except that the RVI measures the direction of volatility using the standard deviation of price changes in its calculations rather than absolute price changes like the RSI does.

Interpretation

The RVI is best used as a confirmation indicator to other momentum and/or trend-following indicators. Dorsey recommended the following rules for using the RVI:

* Only act on buy signals when RVI > 50.
* Only act on sell signals when RVI < 50.
* If a buy signal is ignored, enter long if RVI > 60.
* If a sell signal is ignored, enter short if RVI < 40.
* Close a long position if RVI falls below 40.
* Close a short position if RVI rises above 60.
")]
    public class RelativeVolatilityIndexIndicator : Indicator
    {
        IDataSeries _price;

        [Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        /// <summary>
        /// Window for the standard deviation credited on each bar.
        /// </summary>
        [Parameter("Std. Deviation Periods", ParameterType.Integer, DefaultValue = 10)]
        public int StDevPer { get; set; }

        [Parameter("RVI Periods", ParameterType.Integer, DefaultValue = 14)]
        public int Tpr { get; set; }

        [Output("(RVI)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Violet)]
        public IIndicatorDataSeries RvIndex { get; set; }
        
        /// <summary>
        /// Up-side volatility per bar; zero when the price did not rise.
        /// </summary>
        public IIndicatorDataSeries RviR1 { get; set; }

        public IIndicatorDataSeries RviR2 { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            var diff = _price[index] - All.Ref(_price, index, -1);
            // On a rising bar the whole standard deviation goes to the up series and zero to the
            // down series. A flat bar gives zero to both.
            RviR1[index] = diff.Greater(0) == 1.0 ?All.StdDev(index, _price, StDevPer, MovingAverageType.Simple):0.0;
            RviR2[index] = diff.Less(0) == 1.0 ? Math.Abs(All.StdDev(index, _price, StDevPer, MovingAverageType.Simple)) : 0.0;
            // The ratio is taken with a plain division. Smoothed up 3 and down 1 give rs 3 and an
            // RVI of 75, and equal sides give 50.
            var rs = (All.Wilders(index, RviR1, Tpr)) /(All.Wilders(index,RviR2,Tpr));
            RvIndex[index] = 100.0 - 100.0 / (1.0 + rs);
        }
    }
}
