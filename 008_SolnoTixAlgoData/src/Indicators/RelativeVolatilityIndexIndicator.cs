/*
 * Computes an RSI-style oscillator driven by volatility instead of price change. On a bar whose
 * price rose, the StDevPer-bar standard deviation of price goes into the up series RviR1; on a bar
 * whose price fell, it goes into the down series RviR2; the other series gets 0. Both series are
 * smoothed with All.Wilders over Tpr bars, and their ratio is mapped to 0–100 with the RSI
 * formula. The smoothing reads RviR1 and RviR2 at earlier bars, so it relies on OnCalculate having
 * filled them for those bars.
 */
using System;
using System.Drawing;
using SolnoTix.Algo.Enums;
using IxneDor.Algo;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Utilities;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators 
{
    [IndicatorAttribute("Relative Volatility Index (RVI)", "{f91521a4-f5b2-43b2-a6c2-bbb58a416300}", 
                        Description = @"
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
",
                        Format = "Relative Volatility Index (RVI) (%Price%,%stdevper%,%tpr%) = %RVIndex%",
                        IsOverlay = false
                        )]
    [LevelLine(60, Style = LineStyle.Dash, Color = OutputColor.Red)]
    [LevelLine(50, Style = LineStyle.Dash, Color = OutputColor.Gray)]
    [LevelLine(40, Style = LineStyle.Dash, Color = OutputColor.Red)]
    public class RelativeVolatilityIndexIndicator : Indicator
	{
        IDataSeries _price;

        [ParameterAttribute("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
        public DataSeriesType Price { get; set; }

        [ParameterAttribute("Std. Deviation Periods", ParameterType.Integer, DefaultValue = 10)]
        public int StDevPer { get; set; }

        [ParameterAttribute("RVI Periods", ParameterType.Integer, DefaultValue = 14)]
        public int Tpr { get; set; }

        [OutputAttribute("(RVI)", Color = OutputColor.DarkViolet, Thickness = 2, Style = LineStyle.Solid)]
        public IIndicatorDataSeries RvIndex { get; set; }

        public IIndicatorDataSeries RviR1 { get; set; }

        public IIndicatorDataSeries RviR2 { get; set; }

        protected override void OnInitialize()
        {
            _price = CreateSeries(Price);
        }

        protected override void OnCalculate(int index)
        {
            // The change against the bar at offset -1 decides which series receives the deviation.
            // A zero change puts 0 in both.
            var diff = (_price[index] - All.Ref(_price, index, -1));
            RviR1[index] = LogicalExtension.Greater(diff, 0) == 1 ? 
                All.StdDev(index, _price, StDevPer, MovingAverageType.Simple) : 0;
            RviR2[index] = LogicalExtension.Less(diff, 0) == 1 ? 
                Math.Abs(All.StdDev(index, _price, StDevPer, MovingAverageType.Simple)) : 0;

            // d is smoothed up volatility over smoothed down volatility: d = 1 gives 50, and d = 3
            // gives 75. A smoothed down value of 0 makes d infinite and the index 100, while both
            // at 0 give NaN.
            var d = All.Wilders(index, RviR1, Tpr) / All.Wilders(index, RviR2, Tpr);
            RvIndex[index] = 100 - (100 / (1 + d));
        }
    }
}
