/*
 * Takes the short-minus-long moving average difference of a chosen price series and plots its
 * accumulation across bars rather than the difference itself. PriceType is read only in
 * OnInitialize, so the source series is fixed once it is created. OnCalculate writes Diff at the
 * current index before passing it to All.Cum for that same index.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using IxneDor.Algo;
using SolnoTix.Enums;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
	[IndicatorAttribute (
        "McClellan Summation Index", "{00512206-9AAA-4835-BA30-41E9DB0FA584}", Format = "McClellan Sum. Index (%PriceType%,%ShortPeriod%,%LongPeriod%,%MAType%) = %McClSumIndex%", IsOverlay = false, 
		Description = @"
McClellan Summation Index

Overview

The McClellan Summation Index, developed by Sherman and Marian McClellan, is a long-term version of their McClellan Oscillator that is better suited to help identify potential major trend reversals.

The McClellan Oscillator is a market breadth indicator that is based on the smoothed difference between the numbers of advancing/declining statistics. In depth coverage of the McClellan Oscillator is provided in their book “Patterns for Profit”.

Interpretation

The Summation Index is interpreted in much the same as the McClellan Oscillator is. Please refer to the McClellan Oscillator's Notes for additional details.
")]

	[LevelLine (0, Color=OutputColor.Black, Style=LineStyle.Dash)]
	public class McClellanSummationIndexIndicator : Indicator
    {
		[Parameter("Short MA Periods", DefaultValue = 19, MinValue = 1)]
		public int ShortPeriod {get;set;}
 
		[Parameter("Long MA Periods", DefaultValue = 39, MinValue = 1)]
		public int LongPeriod {get;set;}
 
		[Parameter("Price Type", DefaultValue = DataSeriesType.Close)]
		public DataSeriesType PriceType {get;set;}

        [Parameter("MA Type", DefaultValue = MovingAverageType.Exponential)]
		public MovingAverageType MAType {get;set;}
        
		[Output("(Sum Index)", Color=OutputColor.Green, Style=LineStyle.Histogram, Thickness=1)]
		public IIndicatorDataSeries McClSumIndex {get;set;}
 
		/// <summary>
		/// Diff is kept as a series so that the accumulation can reach every earlier bar's
		/// difference.
		/// </summary>
		public IIndicatorDataSeries Diff {get;set;}
		IDataSeries _price;

		protected override void OnInitialize ()
		{
			_price = CreateSeries (PriceType);
		}
		protected override void OnCalculate (int index)
		{ 
			// For example, a short average of 52 and a long average of 50 give a Diff of 2 at this
			// bar.
			Diff[index] = All.Mov(index, _price, ShortPeriod, MAType) -
				All.Mov(index, _price, LongPeriod, MAType);
			// All.Cum receives the whole Diff series and the index, so the output depends on the
			// differences of earlier bars and not only the current one.
			McClSumIndex[index] = All.Cum(Diff, index);
		}	
	}
}
