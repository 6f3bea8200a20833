/*
 * Plots the Gann HiLo Activator. Moving averages of highs and lows are computed every bar, and the
 * close is compared against them to record a direction in HLd. The output follows the high average
 * after a downward break and the low average otherwise. The intermediate series hMA, lMA and HLd
 * are filled in that order because each step reads the one before.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{

	[Indicator("Gann HiLo Activator", "{16B7FFEB-A8ED-451B-8260-001F6E5C7689}", Format = "Gann HiLo Activator (%Period%) = %HiLo%", IsOverlay = true,
		Description = @"
Gann HiLo Activator

Overview

The Gann HiLo Activator was first introduced by Robert Krausz in the Feb. 1998 issue of Stocks & Commodities Magazine. Further information about this indicator was gathered from Robert Krausz's Fibonacci Trader Journal (Volume 1, Issue 2).

The Gann HiLo Activator is basically a simple moving average of the previous 3 periods' highs or lows plotted based in relation to the HiLo Activator. When price is above the HiLo Activator it can be used as a buy stop (uses the previous period’s lows for calculations) and when price is below the HiLo Activator it can be used as a sell stop (using the previous period’s highs for calculation). 

Interpretation

The Gann HiLo Activator is meant to be used in conjunction with the Gann Swing and Gann Trend indicators to form a trading system methodology commonly referred to as the ""New Gann Swing Chartist Plan"". Within this methodology the Gann HiLo Activator can be used as an entry trigger and stoploss point.
")]
	public class GannHiLoActivatorIndicator : Indicator
	{
		#region Indicator Parameters

		[Parameter("Lookback Periods", ParameterType.Integer, DefaultValue = 3, MinValue = 1, MaxValue = 9999)]
		public int Period { get; set; }

		[Parameter("MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
		public MovingAverageType Mat { get; set; }

		#endregion

		#region Indicator Outputs

		[Output("(HiLo)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Blue)]
		public IIndicatorDataSeries HiLo { get; set; }

		#endregion

		#region Indicator Members

		private IDataSeries _c;
		private IDataSeries _h;
		private IDataSeries _l;

		public IIndicatorDataSeries hMA { get; set; }
		public IIndicatorDataSeries lMA { get; set; }
		public IIndicatorDataSeries HLd { get; set; }

		#endregion

		protected override void OnInitialize()
		{
			// create data series
			_c = CreateSeries(DataSeriesType.Close);
			_h = CreateSeries(DataSeriesType.High);
			_l = CreateSeries(DataSeriesType.Low);
		}
		
		// -------------------------------------------------------
		// Gann HiLo Activator
		// -------------------------------------------------------
		// Go Long - Prices close above the moving average of 
		// the highs for the last periods
		// Potential Stop for Longs - Exit Longs when prices close
		// below the moving average of the lows for the last periods
		// -------------------------------------------------------------
		// Note: Recommended to be used with the Gann Swing Trend Indicator
		// -------------------------------------------------------------
		protected override void OnCalculate(int index)
		{
			// constants
			var close = _c[index];
			
			// Gann outputs
			hMA[index] = All.Mov(index, _h, Period, Mat);
			lMA[index] = All.Mov(index, _l, Period, Mat);

			// HLd is 1 when the close exceeds the high average stored at index + 1, -1 when it is
			// under the low average stored there, and 0 in between; the high test wins if both
			// hold.
			HLd[index] = If(close > hMA[index + 1], 1, If(close < lMA[index + 1], -1, 0));

			// Takes the HLd value at the most recent bar where HLd was nonzero, as counted by
			// All.ValueWhen with occurrence 1, so a 0 bar keeps the previous direction.
			var parampos = All.ValueWhen(HLd, index, 1, i => HLd[i] != 0);

			// Example with Period 3: highs of 10, 11 and 12 give an hMA of 11. A close breaking
			// below the low average sets the direction to -1, and the line plots 11; a direction
			// of 1, or any other result, plots lMA.
			HiLo[index] = If(parampos == -1, hMA[index], lMA[index]);
		}
	}
	
}
