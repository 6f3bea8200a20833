/*
 * Computes a range-expansion reading from each bar's high and low. The range is smoothed once,
 * that result is smoothed again with the same period and type, and the ratio of the two is summed
 * over SumPeriods bars. OnInitialize must run first because it creates the high and low series
 * that OnCalculate reads for each bar index. Diff, MA1 and Div are kept as series because the next
 * stage averages or sums across earlier bars of them, while the second average is only needed at
 * the current bar.
 */
using IxneDor.Algo;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Attributes;
using System;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
	[IndicatorAttribute ("Mass Index", "{A7D43BFE-EA56-43A9-8DB5-F92FE5038B42}", IsOverlay = false, Format = @"Mass Index (%maperiod%,%matype%,%sumperiods%) = %MassIndex%", 
				Description = @"
Mass Index

Overview

Developed by Donald Dorsey and described in his article entitled “The Mass Index” in the June 1992 issue of Technical Analysis of Stocks & Commodities magazine, the Mass Index indicator was designed to warn of upcoming trend reversals. It does this by measuring the narrowing and widening of the average range between the high and low prices. As the price range widens the Mass Index increases and as the price range narrows the Mass Index decreases.

The Mass Index is created by calculating an n-periods moving summation (average) of the ratio of two moving averages. The first moving average is divided by a second moving average (which is actually a moving average of the first moving average). The moving averages ratio is then summed over n-periods to calculate the final Mass Index.

Interpretation

According to Dorsey, the “reversal bulge” pattern is the most method of generating potential trading opportunities. A “reversal bulge” occurs when the Mass Index rises above 27 and then declines back below 26.5.

It should be noted that the Mass Index does not indicate market direction. Dorsey suggests using an additional moving average of price to help determine the market direction and classify the “reversal bulge” pattern as a potential buy or sell signal.
")]

	[LevelLine(27.0, Color=OutputColor.DarkRed, Style=LineStyle.Dash )]
	[LevelLine(26.5, Color=OutputColor.Red, Style=LineStyle.Dash )]
	public class MassIndexIndicator : Indicator
	{
		[Parameter("MA Periods", DefaultValue = 9, MinValue = 1)]
		public int MAPeriod {get;set;}
        
		[Parameter("MA Type", DefaultValue = MovingAverageType.Exponential)]
		public MovingAverageType MAType {get;set;}

		[Parameter("Summation Periods", DefaultValue = 25, MinValue = 1)]
		public int SumPeriods {get;set;}

        [Output("(Mass)", Color=OutputColor.DarkPink, Style=LineStyle.Solid, Thickness=2)]
		public IIndicatorDataSeries MassIndex {get;set;}

		// The bar range is stored for every bar so that MA1 can average it over earlier bars.
		public IIndicatorDataSeries Diff {get;set;}
		public IIndicatorDataSeries MA1 {get;set;}
		public IIndicatorDataSeries Div {get;set;}

		IDataSeries _h;
		IDataSeries _l;

		protected override void OnInitialize ()
		{
			_h = CreateSeries (DataSeriesType.High);
			_l = CreateSeries (DataSeriesType.Low);
		}
		
		protected override void OnCalculate (int index)
		{
			Diff[index] = _h[index] - _l[index];
			// MA1 is stored, not held in a local, because MA2 on the next line averages it over
			// the prior MAPeriod bars.
			MA1[index] = All.Mov(index, Diff, MAPeriod, MAType);
			double MA2 = All.Mov(index, MA1, MAPeriod, MAType);
			// The ratio stays near 1 while ranges are steady and rises above 1 when the recent
			// range widens faster than its own average.
			Div[index] = MA1[index] / MA2;
			// With steady ranges each Div is about 1, so the default 25-bar sum sits near 25. An
			// average Div of 1.08 over 25 bars gives 27, which is the upper level line.
			MassIndex[index] = (All.Sum(Div, index, SumPeriods, true));
		}		
	}
}
