/*
 * Builds an oscillator from the difference between a short and a long moving average of one chosen
 * price series, then plots how far that oscillator sits from its own moving average. The price
 * series is created once in OnInitialize from PriceType. Each OnCalculate call fills the
 * oscillator before the histogram, because the signal average reads the oscillator at the current
 * index. All three averages share MAType, and because the short and long periods are set
 * independently, nothing forces ShortPeriod to be below LongPeriod.
 */
using System;
using SolnoTix.Algo.Enums;
using IxneDor.Algo;
using SolnoTix.Enums;
using SolnoTix.Algo.Attributes;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
	[IndicatorAttribute (
        "McClellan Histogram", "{F655CD46-710D-4DCF-A3FC-C20E04BB62DA}", Format = "McClellan Histogram (%PriceType%,%ShortPeriod%,%LongPeriod%,%SignalPeriod%,%MAType%) = %McClHist%", IsOverlay = false, 
		Description = @"
McClellan Histogram

Overview

The McClellan Histogram is a visual representation of the McClellan Oscillator and its signal line. This difference is plotted as a histogram, making zero-line crossovers and divergences more easily identifiable.

Interpretation

The McClellan Histogram is momentum indicator. As such, it can be traded in much the same way as the MACD indicator. There are two basic techniques for using the McClellan Histogram to generate trading signals.

Histogram / Zero-Level Crossover: When the histogram crosses above zero a buy signal is given. Alternatively, when the histogram crosses below zero a sell signal is given.

Divergence: Looking for divergences between the McClellan Histogram and price can prove to be very effective in identifying potential reversal and/or trend continuation points in price movement. 

There are several types of divergences: 

Classic Divergence (aka: Regular Divergence)

* Bullish Divergence = Lower lows in price and higher lows in the McClellan Histogram

* Bearish Divergence = Higher highs in price and lower highs in the McClellan Histogram

Hidden Divergence (aka: Reverse, Continuation, Trend Divergence)

* Bullish Divergence = Lower lows in McClellan Histogram and higher lows in price

* Bearish Divergence = Higher highs in McClellan Histogram and lower highs in price

Implementation

The price, periods for each of the moving averages (including the Signal line), and MA type inputs have been parameterized to allow the user full customization of the McClellan Histogram.
")]
    
	[LevelLine (0, Color=OutputColor.Black, Style=LineStyle.Dash)]
	public class McClellanHistogramIndicator : Indicator
    {
		[Parameter("Price Type", DefaultValue = DataSeriesType.Close)]
		public DataSeriesType PriceType {get;set;}
        
		[Parameter("Short MA Periods", DefaultValue = 19, MinValue = 1)]
		public int ShortPeriod {get;set;}
 
		[Parameter("Long MA Periods", DefaultValue = 39, MinValue = 1)]
		public int LongPeriod {get;set;}
        
		[Parameter("Signal MA Periods", DefaultValue = 9, MinValue = 1)]
		public int SignalPeriod {get;set;}

        [Parameter("MA Type", DefaultValue = MovingAverageType.Exponential)]
		public MovingAverageType MAType {get;set;}
        
		[Output("(Histogram)", Color=OutputColor.Red, Style=LineStyle.Histogram, Thickness=1)]
		public IIndicatorDataSeries McClHist {get;set;}
 
		// This is not a plotted output; it is kept as a series so that the signal average can span
		// SignalPeriod earlier values of it.
		public IIndicatorDataSeries McClOsc {get;set;}

		IDataSeries _price;

		protected override void OnInitialize ()
		{
			_price = CreateSeries (PriceType);
		}
		protected override void OnCalculate (int index)
        { 
			// For example, a short average of 105 and a long average of 100 give an oscillator of
			// 5. The value is positive whenever the short average is above the long one.
			McClOsc[index] = All.Mov(index, _price, ShortPeriod, MAType) -
				All.Mov(index, _price, LongPeriod, MAType);
			// With an oscillator of 5 and a signal average of 3, this bar's histogram is 2. The
			// histogram crosses zero when the oscillator crosses its signal average, which is what
			// the zero level line marks.
			McClHist[index] = McClOsc[index] - All.Mov(index, McClOsc, SignalPeriod, MAType);
		}	
	}
}
