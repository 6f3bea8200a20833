/*
 * Measures trend strength as the share of recent price deviation that lies above a moving average.
 * Each bar compares the chosen price with a moving average over twice Periods bars. The upward gap
 * goes into Aux1 and the downward gap into Aux2, each floored at zero. Both are summed over the
 * last Periods bars, and the indicator plots 100 × up / (up + down).
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
namespace SolnoTix.Algo.Indicators
{
	[Indicator("Trend Intensity Index (TII)", "{9e16067a-e1db-4123-a60b-fc7a4a44915f}", IsOverlay = false, Description = @"
Trend Intensity Index (TII)

Overview

Developed by M.H. Pee, the trend intensity index (TII) is used to indicate the strength of a current trend in the market. It was introduced in the June 2002 issue of Technical Analysis of Stocks and Commodities magazine.

TII determines the current strength of a price trend based on deviations of previous prices from a current moving average.

The stronger the current trend, the more likely the market will continue moving in its current direction instead of changing course.

Interpretation

According to M.H. Pee, values >80 and <20 indicate strong trends.
", Format = "Trend Intensity Index (%Price%,%Periods%,%mt%) = %tii%")]
    [LevelLine(20.0, Color = OutputColor.Red, Style = LineStyle.Dash)]
    [LevelLine(80.0, Color = OutputColor.Red, Style = LineStyle.Dash)]
	public class TrendIntensityIndexIndicator : Indicator
	{
		/// <summary>
		/// Price series chosen by the Price parameter, created in OnInitialize before any
		/// OnCalculate call reads it.
		/// </summary>
		IDataSeries _price;
		
		[Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType Price { get; set; }
		
		[Parameter("Periods", ParameterType.Integer, DefaultValue = 30)]
		public int Periods { get; set; }
		
		[Parameter("MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
		public MovingAverageType Mt { get; set; }
		
		[Output("(tii)", Color = OutputColor.Aqua, Style = LineStyle.Solid, Thickness=2)]
		public IIndicatorDataSeries Tii { get; set; }
		
		public IIndicatorDataSeries Aux1 { get; set; }
		public IIndicatorDataSeries Aux2 { get; set; }
		
		protected override void OnInitialize ()
		{
			_price = CreateSeries(Price);
		}

		protected override void OnCalculate(int index)
		{
			// The average spans Periods * 2 bars, so with the default 30 it covers 60 bars while
			// the two sums below cover 30.
			var MA = All.Mov(index, _price, Periods * 2, Mt);
			Aux1[index] = (_price[index] - MA) > 0 ? _price[index] - MA : 0;
			var Sump = All.Sum(Aux1, index, Periods);
			Aux2[index] = (MA - _price[index]) > 0 ? MA - _price[index] : 0;
			var Sumn = All.Sum(Aux2, index, Periods);
			
			// Both sums are never negative, so the result falls between 0 and 100; for example
			// Sump 30 and Sumn 10 give 100 * 30 / 40 = 75.
			Tii[index] = 100 * MathUtility.Div(Sump, Sump + Sumn);
		}
	}
}
