/*
 * Computes an oscillator as the gap between a recursively smoothed series and an exponential
 * moving average of the same price over Periods bars. Each bar first updates Bot, a decaying
 * running sum of price. It then updates Rmta from its previous value plus a term built from the
 * current price and the change in Bot, and finally subtracts the EMA. Bot must be computed before
 * Rmta, which reads both its current and prior value.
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
		"Trend Oscillator (tosc)",
		"{7a47abf3-27f5-46bf-bf61-cd0c09c3f3dd}",
		Description = @"
Trend Oscillator (tosc)

Overview

Developed by Dennis Meyers and described in his article entitled “The Japanese Yen, Recursed” published in the December 1998 issue of Technical Analysis of Stocks and Commodities magazine, the Trend Oscillator (a.k.a. tosc) is calculated by calculating the difference between Meyer's Recursive Moving Trend Average (also described in that same article) and an exponential moving average of the same n-periods.

Interpretation

Meyers mentions looking for changes in the price series that are above the normal noise fluctuations indicating that a potential uptrend or downtrend has started. This is accomplished by examining the plot of the tosc.

A potential buy signal is generated when the tosc’s value crosses above the “dup” level and a potential sell signal is generated when the tosc’s value crosses below the “-ddn” level.

During Meyer’s testing, the optimum “dup” and “-ddn” levels were calculated using optimization, walk-forward testing, out-of-sample testing, and averaging of all testing results.

For additional information, including the mathematical formulas for the Recursive Moving Trend Average and TOSC, please review Dennis Meyer’s whitepaper entitled “The Japanese Yen, Recursed” published in 1998, which is available from his website.
",
		
		
		Format = "Trend Oscillator (tosc) (%Price%,%Periods%) = %TOSC%",
		IsOverlay = false)]
	[LevelLine(0, Color = OutputColor.Black, Style = LineStyle.Dash)]
	public class TrendOscillatorIndex : Indicator
    {
        private IDataSeries _price;

        [Parameter(
			"Price",
			ParameterType.Enumeration,
			DefaultValue=DataSeriesType.Open)]
		public DataSeriesType Price { get; set; }
		[Parameter(
			"Periods",
			DefaultValue=21,
			MinValue = 1,
			MaxValue = 9999)]
		public int Periods { get; set; }	
        [Output("(TOSC)", Color = OutputColor.Purple, Style = LineStyle.Solid, Thickness = 1)]
		public IIndicatorDataSeries Tosc { get; set; }
		public IIndicatorDataSeries Bot { get; set; }
		public IIndicatorDataSeries Rmta { get; set; }

		protected override void OnInitialize()
		{
			this._price = this.CreateSeries(Price);
		}

		protected override void OnCalculate(int index)
		{
			// The smoothing weight is 2/(Periods+1), the usual EMA factor, computed through
			// MathUtility.Div.
			var alpha = MathUtility.Div(2,(Periods+1));
			// Counts the bars from index to the end of the series. While fewer than Periods
			// remain, both recursions restart from the current price instead of their stored prior
			// value.
			var maxLookBack = this._price.Count-index;
			// The prior Bot is weighted by 1 - alpha and the whole current price is added, so Bot
			// behaves as a decaying sum rather than an average.
			this.Bot[index] = (1-alpha) * (maxLookBack < Periods ? this._price[index] : All.Prev(this.Bot, index, this._price[index])) + this._price[index];
			// Rmta decays its prior value by 1 - alpha and adds alpha times the absolute value of
			// price plus the bar-to-bar change in Bot.
			this.Rmta[index] = (1-alpha)*(maxLookBack < Periods ? this._price[index] : All.Prev(this.Rmta, index, this._price[index])) + alpha*Math.Abs(this._price[index] + this.Bot[index] - All.Ref(this.Bot, index, -1));
			// A positive result means Rmta sits above the EMA of price over the same Periods bars.
			this.Tosc[index] = this.Rmta[index] - All.Mov(index, this._price, Periods, MovingAverageType.Exponential);
		}
	}
}
