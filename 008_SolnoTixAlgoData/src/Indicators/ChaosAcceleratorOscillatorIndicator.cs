/*
 * Computes an acceleration oscillator from a price series, by default median price. The oscillator
 * is the gap between a short and a long simple moving average, minus a simple moving average of
 * that gap. DiffMA and AC are stored as series because later steps read their history. The signal
 * average runs over DiffMA, and the red output compares AC with its value at index + 1. All four
 * parameters are marked read-only in their attributes.
 */
using System;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Data;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.Indicators
{
	[IndicatorAttribute("Chaos Accelerator Oscillator", "{61B40C7D-7D8C-45E8-9FF2-634BCD45A9AC}", Format = "Chaos AC (%PriceType%,%ShortMAPer%,%LongMAPer%,%SignalMAPer%) = %ACGreen%", IsOverlay = false, Description = "Chaos Accelerator Oscillator\n\nOverview\n\nThe Chaos Accelerator/Decelerator Oscillator is discussed by Bill M. Williams, PhD in his \"Trading Chaos\" book(s).\n\nInterpretation\n\nBill Williams' \"Trading Chaos\" book(s) describe some basic (and advanced) concepts for trading using the Chaos Accelerator Oscillator as part of a larger, more inclusive Chaos-based trading methodology. \n\nFor a full, detailed description of Bill Williams' Chaos trading methods, please refer to:\n\n\"Trading Chaos: Applying Expert Techniques to Maximize Your Profits\" by Bill M. Williams, PhD (1995)\n\n\"New Trading Dimensions: How to Profit from Chaos in Stocks, Bonds, and Commodities\" by Bill M. Williams, PhD (1998)\n\n\"Trading Chaos: Maximize Profits with Proven Technical Techniques\" by Bill M. Williams, PhD (2004)")]
	[LevelLineAttribute(0, Style = LineStyle.Solid, Color = OutputColor.Black)]
	public class ChaosAcceleratorOscillatorIndicator : Indicator
	{
		private IDataSeries _price;
		[ParameterAttribute("Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice, IsReadOnly = true)]
		
		public DataSeriesType PriceType
		{
			get;
			set;
		}
		
		[ParameterAttribute("Short MA Periods", ParameterType.Integer, DefaultValue = 5, MinValue = 1, IsReadOnly = true)]
		public int ShortMAPer
		{
			get;
			set;
		}
		
		[ParameterAttribute("Long MA Periods", ParameterType.Integer, DefaultValue = 34, MinValue = 1, IsReadOnly = true)]
		public int LongMAPer
		{
			get;
			set;
		}
		
		[ParameterAttribute("Signal MA Periods", ParameterType.Integer, DefaultValue = 5, MinValue = 1, IsReadOnly = true)]
		public int SignalMAPer
		{
			get;
			set;
		}
		
		[OutputAttribute("(AC-Green)", Style = LineStyle.DashDot, Thickness = 2, Color = OutputColor.Teal)]
		public IIndicatorDataSeries ACGreen
		{
			get;
			set;
		}
		
		[OutputAttribute("(AC-Red)", Style = LineStyle.DashDot, Thickness = 2, Color = OutputColor.Red)]
		public IIndicatorDataSeries ACRed
		{
			get;
			set;
		}
		
		public IIndicatorDataSeries AC
		{
			get;
			set;
		}
		
		public IIndicatorDataSeries DiffMA
		{
			get;
			set;
		}
		
		protected override void OnInitialize()
		{
			_price = CreateSeries(PriceType);
		}
		
		protected override void OnCalculate(int index)
		{
			double shortMA = Indicators.Mov(index, _price, ShortMAPer, MovingAverageType.Simple);
			double longMA = Indicators.Mov(index, _price, LongMAPer, MovingAverageType.Simple);
			// Stored before the signal average so that average includes this bar's gap.
			DiffMA[index] = shortMA - longMA;
			double signalMA = Indicators.Mov(index, DiffMA, SignalMAPer, MovingAverageType.Simple);
			// Example: a short average of 101 and a long one of 100 give DiffMA 1; a signal of 0.6
			// then leaves AC at 0.4.
			AC[index] = DiffMA[index] - signalMA;
			// ACGreen carries AC on every bar.
			ACGreen[index] = AC[index];
			// Passes If the test of this bar's AC being below the AC at index + 1, along with AC
			// itself and NaN. With the example AC of 0.4 and a previous value of 0.5, the test is
			// true.
			ACRed[index] = If(LogicalExtension.Less(AC[index], AC[index + 1]), AC[index], double.NaN);
		}
	}
}
