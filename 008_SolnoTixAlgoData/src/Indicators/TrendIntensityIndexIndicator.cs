/*
 * Measures trend strength as the share of recent price deviations that lie above a moving average.
 * Each bar compares price with a moving average of the chosen type over twice Periods bars. It
 * records the positive and negative deviations in separate series, sums each over Periods bars and
 * scales their ratio to a 0 to 100 range.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Data;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Utilities;
using System;

namespace SolnoTix.Algo.Data.Indicators
{
	[Indicator(
		"Trend Intensity Index (TII)",
		"{9e16067a-e1db-4123-a60b-fc7a4a44915f}",
		Description = @"
Trend Intensity Index (TII)

Overview

Developed by M.H. Pee, the trend intensity index (TII) is used to indicate the strength of a current trend in the market. It was introduced in the June 2002 issue of Technical Analysis of Stocks and Commodities magazine.

TII determines the current strength of a price trend based on deviations of previous prices from a current moving average.

The stronger the current trend, the more likely the market will continue moving in its current direction instead of changing course.

Interpretation

According to M.H. Pee, values >80 and <20 indicate strong trends.
",
		
		Format = "Trend Intensity Index (%Price%,%Periods%,%mt%) = %tii%",
		IsOverlay = false)]
	[LevelLine(80, Color = OutputColor.Red, Style = LineStyle.Dash)]
	[LevelLine(20, Color = OutputColor.Red, Style = LineStyle.Dash)]
	public class TrendIntensityIndexIndicator : Indicator
    {
        private IDataSeries _price;

        [Parameter(
            "Price",
			ParameterType.Enumeration,
			DefaultValue=DataSeriesType.Open)]
		public DataSeriesType Price { get; set; }
        [Parameter(
            "Periods",
			DefaultValue = 30)]
		public int Periods { get; set; }
        [Parameter(
            "MA Type",
			ParameterType.Enumeration,
			DefaultValue = MovingAverageType.Simple)]
        public MovingAverageType Mt {get;set;}
        [Output("(tii)", Color= OutputColor.Teal, Style = LineStyle.Solid, Thickness = 2)]
		public IIndicatorDataSeries Tii { get; set; }
        public IIndicatorDataSeries Aux1 {get;set;}
		public IIndicatorDataSeries Aux2 { get; set; }

		protected override void OnInitialize()
		{
			this._price = this.CreateSeries(Price);
		}

		protected override void OnCalculate(int index)
		{
			// The average spans 2*Periods bars while the deviation sums use only Periods, so with
			// the default 30 the average covers 60 bars.
			var med = All.Mov(index, this._price, 2*Periods, this.Mt);
			var dif = this._price[index] - med;
			// Aux1 and Aux2 keep only the part of the deviation on their own side and zero on the
			// other. They must be written every bar, since All.Sum reads their past entries.
			this.Aux1[index] = dif.Greater(0).ToBool() ? dif : 0.0;
			var pos = All.Sum(this.Aux1, index, Periods);
			var med2 =med - this._price[index];
			this.Aux2[index] = med2.Greater(0).ToBool() ? med2 : 0.0;
			var neg = All.Sum(this.Aux2, index, Periods);
			// For example, pos 30 and neg 10 give 100*30/40 = 75. When pos + neg is positive the
			// result lies between 0 and 100, because both sums are non-negative.
			this.Tii[index] = 100d*MathUtility.Div(pos, pos + neg);
		}
	}
}
