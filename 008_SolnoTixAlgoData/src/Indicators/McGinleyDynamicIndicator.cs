/*
 * Tracks price with a self-adjusting average. On each bar the previous output moves toward the
 * price by a step, and that step is divided by Periods times the fourth power of price over the
 * previous output. The price series comes from the Price parameter in OnInitialize. OnCalculate
 * reads the output's own earlier value, so bars must be calculated in increasing index order.
 */
using System;
using IxneDor.Algo;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Attributes;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
	[IndicatorAttribute ("McGinley Dynamic", "{7cbf5413-5fc4-475d-a2f3-07c75962d9c2}", IsOverlay = true, Format = @"McGinley Dynamic (%Price%,%Periods%) = %McGDynamic%", 
				Description = @"
McGinley Dynamic

Overview

Developed by John McGinley in 1990 and published in the Market Technicians Association’s Journal Of Technical Analysis 1997, the McGinley Dynamic attempts to overcome the problems of more traditional simple and exponential moving averages by automatically adjusting itself relative to speed of the market. This allows the McGinley Dynamic to follow prices move closely in fast and slow moving markets while better avoiding price separation and whipsaws. The McGinley Dynamic is calculated by the formula:

Dynamic = D1 + (Price - D1) / (N * (Price/D1)^4)

Where:
D1 = previous value of Dynamic
N = smoothing factor (periods)

Interpretation

McGinley believes that moving averages (and his Dynamic) should be used as smoothing mechanisms rather than as trading systems or signal generators. However, the McGinley Dynamic can also be used in place of traditional moving averages. Please refer to the Moving Average indicator for additional details.
")]
	public class McGinleyDynamicIndicator : Indicator
	{
		[Parameter("Price",  DefaultValue = DataSeriesType.Close)]
		public DataSeriesType Price { get; set ;}
		
		[Parameter("Periods",  DefaultValue = 12)]
		public int Periods { get; set ;}

		[Output("(Dynamic)", Color=OutputColor.Purple, Style=LineStyle.Solid, Thickness=2)]
		public IIndicatorDataSeries McGDynamic {get;set;}

		IDataSeries _price;

		protected override void OnInitialize ()
		{
			_price = CreateSeries (Price);
		}
		
		protected override void OnCalculate (int index)
		{
			// The current price is passed as the third argument. Whenever p equals the price, the
			// step is zero and the output equals the price.
			double p = All.Prev(McGDynamic, index, _price[index]);
			// With p at 100 and Periods at 12, a price of 110 gives 1.1^4 = 1.4641, so the step is
			// 10 / 17.57 = 0.57 and the output is 100.57. A price of 90 gives 0.9^4 = 0.6561, so
			// the step is -10 / 7.87 = -1.27 and the output is 98.73. The output therefore follows
			// falls faster than rises.
			McGDynamic[index] = p + (_price[index] - p) / (Periods * Math.Pow(_price[index]/p, 4));
		}		
	}
}
