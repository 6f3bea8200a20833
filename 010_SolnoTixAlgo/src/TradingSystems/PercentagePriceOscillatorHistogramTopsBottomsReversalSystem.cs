/*
 * Signals when the PPO histogram completes a five-bar turn: a trough, where it falls for two bars
 * and then rises for two, gives a long setup, and a peak, where it rises for two and then falls
 * for two, gives a short setup. Higher indexes are earlier bars, so each check reads the current
 * bar and the four before it, and the setup lands two bars after the turning point. The histogram
 * is also split into rising and falling series for two-colour drawing. Setups become signals
 * according to SDS, and SetBuySellTriggers runs last.
 */
#region Imports

using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

#endregion

namespace SolnoTix.Algo.TradingSystems
{
	[TradingSystem("Percentage Price Oscillator Histogram Tops / Bottoms Reversal System", 
                   "{27B9C763-D524-409D-BE8F-D6B6F62FE789}",
                   Format = "PPO Histogram Tops / Bottoms Reversal System\r\n" + 
                   	        "PPO = %PPO%, Signal = %PPO_Signal%, Histogram = %PPO_Histogram%",
                   IsOverlay = false,
                   Description = @"
Overview

This trading system uses the Percentage Price Oscillator (PPO) to generate trading signals.

Long Signal = PPO Histogram forms a 5-bar Trough Fractal formation (i.e. a lowest low value with 2 subsequent lower low values on each side of it). This formation can form while the PPO Histogram is above or below zero. If it forms while below zero, it may be considered a potential reversal signal; if forms while above zero it may be considered a potential continuation signal

Short Signal = PPO Histogram forms a 5-bar Peak Fractal formation (i.e. a highest high value with 2 subsequent lower high values on each side of it). This formation can form while the PPO Histogram is above or below zero. If it forms while above zero, it may be considered a potential reversal signal; if it forms while below zero it may be considered a potential continuation signal

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

")]
	public class PercentagePriceOscillatorHistogramTopsBottomsReversalSystem : PercentagePriceOscillatorHistogramBase
	{

		#region Triggers

		[Trigger("Long Signal"),
		 Alert( "Long signal detected! PPO Histogram completed a trough fractal formation.",
               "others"),
         Graphics(Symbol.ArrowUp,
                  OutputColor.DarkBlue, 
                  SymbolLocation.Below)]
		public override ITriggerDataSeries LongSignal
		{
			get
			{
				return base.LongSignal;
			}
			set
			{
				base.LongSignal = value;
			}
		}

		[Trigger("Short Signal"),
         Alert( "Short signal detected! PPO Histogram completed a peak fractal formation.",
               "others"),         
         Graphics(Symbol.ArrowDown,
                  OutputColor.DarkRed, 
                  SymbolLocation.Above)]
		public override ITriggerDataSeries ShortSignal
		{
			get
			{
				return base.ShortSignal;
			}
			set
			{
				base.ShortSignal = value;
			}
		}

		#endregion

		#region Overridden PPO Histogram Output

		// Overrides the base histogram output only to restyle it and place it in group Fr1 with
		// the coloured series; it still returns the indicator's histogram.
		[Output("PPO (Histogram)", 
                GroupName = "Fr1",
                Style = LineStyle.Histogram, 
                Thickness = 1, 
                Color = OutputColor.Black)]
		public override IIndicatorDataSeries PPO_Histogram { get { return Indicator.PpoHistogram; } }


		#endregion

		#region PPO Histogram Up/Down Additional Outputs

		// Carries the histogram value on bars where it is at or above the previous bar's value and
		// NaN elsewhere, so only rising bars are painted blue.
		[Output("PPO (Blue Histogram)", 
                GroupName = "Fr1",
                Style = LineStyle.Histogram, 
                Thickness = 1, 
                Color = OutputColor.DarkBlue)]		
		public IIndicatorDataSeries PPO_Histogram_Up { get; set; }

		// The complement of the blue series: values strictly below the previous bar, so for
		// ordinary numbers each bar appears in exactly one of the two.
		[Output("PPO (Red Histogram)", 
                GroupName = "Fr1",
                Style = LineStyle.Histogram, 
                Thickness = 1, 
                Color = OutputColor.DarkRed)]		
		public IIndicatorDataSeries PPO_Histogram_Down { get; set; }
	
		#endregion




		protected override void OnCalculate(int index)
		{
			// A tie with the previous bar counts as rising, because the comparison is >= here and
			// < below.
			PPO_Histogram_Up[index] = If((PPO_Histogram[index] >= PPO_Histogram[index+1]),
			                             PPO_Histogram[index], 
			                             double.NaN);

			PPO_Histogram_Down[index] = If((PPO_Histogram[index] < PPO_Histogram[index+1]),
			                                PPO_Histogram[index], 
			                                double.NaN);

			// Trough check, oldest to newest: index+4 down to index+3 down to index+2, then up to
			// index+1 and up to index. Example: histogram values 5, 3, 1, 2, 4 from oldest to
			// newest pass all four strict comparisons, so the long setup is set on the bar holding
			// 4; any equal neighbours fail the check.
			LongSetup[index] = PPO_Histogram[index] > PPO_Histogram[index+1] && 
							   PPO_Histogram[index+1] > PPO_Histogram[index+2] && 
							   PPO_Histogram[index+2] < PPO_Histogram[index+3] && 
							   PPO_Histogram[index+3] < PPO_Histogram[index+4];
							   

			// Peak check, the mirror of the trough: two strict rises into index+2 followed by two
			// strict falls, for example 1, 3, 5, 4, 2 from oldest to newest.
			ShortSetup[index] = PPO_Histogram[index] < PPO_Histogram[index+1] && 
							    PPO_Histogram[index+1] < PPO_Histogram[index+2] && 
							    PPO_Histogram[index+2] > PPO_Histogram[index+3] && 
							    PPO_Histogram[index+3] > PPO_Histogram[index+4];
							   			
			
			// AlertForAll passes setups through unchanged; otherwise each setup is filtered
			// through All.SignalRemove against the opposite setup.
			LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
			ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));

			SetBuySellTriggers(index);
		}
	}
}
