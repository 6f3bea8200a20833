/*
 * Measures price change as the current value of a chosen price series minus its value a fixed
 * number of bars earlier. OnInitialize creates the series from PriceType, and OnCalculate reads it
 * twice per bar: once at the index and once through All.Ref at an offset of minus Period. The
 * result is signed and has no fixed bound. It is positive when price is above its earlier value
 * and negative when below, which is what the zero level line marks.
 */
using IxneDor.Algo;
using SolnoTix.Enums;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Attributes;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
	[IndicatorAttribute ("Momentum", "{6BE47EB4-44BA-46EF-89CF-A5B5DE6A7D60}", IsOverlay = false, Format = "Momentum (%PriceType%,%Period%) = %Momentum%", 
				Description = @"Momentum

Overview

The momentum indicator is one of the simplest equations available in modern technical analysis. Momentum is a measure of price change velocity calculated as the difference between the current bar's price and the price a selected number of bars ago. Basically, it represents the rate of change of the trading instrument's price over those specified time periods. The faster prices rise, the larger the increase in momentum. The faster prices decline, the larger the decrease in momentum. As the price movement begins to slow the momentum will also slow and return to a more median level.

Interpretation

The Momentum indicator is a versatile indicator capable of producing a wide array of buy and sell signals. However, there are three basic methods of interpreting the Momentum indicator: 

Zero-Level Crossovers: A buy signal occurs when Momentum crosses above zero and a sell signal occurs when momentum crosses below zero. 
 
Extreme Overbought/Oversold Levels: To use Momentum as an overbought/oversold indicator, the user must identify potential overbought and oversold levels based on previous indicator readings; When choosing the overbought and oversold levels the user should ensure that at least two-thirds of previous Momentum values fall between the overbought and oversold levels. Readings above the overbought level imply an overbought condition (and a pending price correction) while readings below the oversold level imply an oversold condition (and a pending rally).

Trend Line Breakouts: Trend lines can be drawn connecting the peaks and troughs of the Momentum indicator. Often momentum begins to turn before price thereby making it a leading indicator. Momentum readings breaking above a declining trend line warns of a possible bullish reversal while momentum readings breaking below a rising trend line warns of a possible bearish reversal.

Implementation

The Price and Periods inputs have been parameterized to allow the user full customization of the Momentum indicator.")]

	[LevelLine(0, Color=OutputColor.Black, Style=LineStyle.Dash )]
	public class MomentumIndicator : Indicator
	{
		// The attribute limits the lookback to between 1 and 100 bars. At 1, the output is the
		// change from the previous bar.
		[Parameter("Periods", DefaultValue = 10, MinValue = 1, MaxValue = 100)]
		public int Period {get;set;}

		[Parameter("Price", DefaultValue = DataSeriesType.Close)]
		public DataSeriesType PriceType {get;set;}
		
		[Output("(Momentum)", Color=OutputColor.Blue, Style=LineStyle.Solid, Thickness=1)]
		public IIndicatorDataSeries Momentum {get;set;}

		IDataSeries _price;

		protected override void OnInitialize ()
		{
			_price = CreateSeries (PriceType);
		}
		
		protected override void OnCalculate (int index)
		{
			// With the default of 10, a close of 105 now and 100 ten bars back gives 5, while a
			// close of 98 now gives -2. The difference is in price units rather than a percentage,
			// so the scale of values differs between instruments.
			Momentum[index] = _price[index]-All.Ref(_price, index, -Period);
		}		
	}
}
