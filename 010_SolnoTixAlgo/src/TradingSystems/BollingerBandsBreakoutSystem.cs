/*
 * Signals breakouts of the close price through the Bollinger Bands computed by the base class.
 * Without confirmation, a setup is simply the close crossing the band. With confirmation, the high
 * (or low) of the latest breakout bar becomes a level, and the close must then cross it while the
 * breakout is at most two bars old. The base class turns these setups into signals.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
	[TradingSystem("Bollinger Bands Breakout System", "{67C9017F-6FF8-4694-B1BD-179061AA00E6}", IsOverlay = true, Description = @"
Overview

This trading system uses the Bollinger Bands to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = Price breaks out above the Upper Bollinger Band; an optional price confirmation setting is available - if used the Close price must cross above the High price of the breakout bar within the following 2 bars

Short Signal = Price breaks out below the Lower Bollinger Band; an optional price confirmation setting is available - if used the Close price must cross below the Low price of the breakout bar within the following 2 bars

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.


", Format = "Bollinger Bands Breakout System\r\nUB / MB / LB (%Price%,%Period%,%MAType%,%StandardDeviations%) = %UB% / %MB% / %LB%")]
	public class BollingerBandsBreakoutSystem : BollingerBandsSystemBase
	{
		[Parameter("Require Price Confirmation of Breakout?", ParameterType.Enumeration, DefaultValue = YesNo.No, Order = 11)]
		public YesNo PriceConfirmation { get; set; }
		
		[Output("Long Signal PCL", Color = OutputColor.Green, Style = LineStyle.Points, Thickness=2)]
		public IIndicatorDataSeries LongEntryCond3_PCL { get; set; }
		
		[Output("Short Signal PCL", Color = OutputColor.Pink, Style = LineStyle.Points, Thickness=2)]
		public IIndicatorDataSeries ShortEntryCond3_PCL { get; set; }
		
		/// <summary>
		/// Breakout flags are kept as series so that BarsSince and ValueWhen can look back over
		/// earlier bars.
		/// </summary>
		public ITriggerDataSeries LongEntryCond1 { get; set; }
		public ITriggerDataSeries ShortEntryCond1 { get; set; }
		
		protected override void IntermediateCalculations(int index)
		{
			// long breakout
			LongEntryCond1[index] = All.Cross(C, UB, index);
			// True while the latest breakout bar lies within two bars of this one; it gates the
			// confirmed setup.
			bool LongEntryCond2 = All.BarsSince(LongEntryCond1, index) <= 2;
			if (LongEntryCond2 && PriceConfirmation != YesNo.No)
				LongEntryCond3_PCL[index] = All.ValueWhen(H, index, 1, i => LongEntryCond1[i]);
			bool LongEntryCond4 = All.Cross(C, LongEntryCond3_PCL, index);
			// Cond4 is computed either way but only affects the result when confirmation is on.
			LongSetup[index] = If(PriceConfirmation == YesNo.No, LongEntryCond1[index], LongEntryCond2 && LongEntryCond4);

			// short breakout signal
			ShortEntryCond1[index] = All.Cross(LB, C, index);
			bool ShortEntryCond2 = All.BarsSince(ShortEntryCond1, index) <= 2;
			if (ShortEntryCond2 && PriceConfirmation != YesNo.No)
				ShortEntryCond3_PCL[index] = All.ValueWhen(L, index, 1, i => ShortEntryCond1[i]);
			// Mirrors the long side: the close must fall through the low of the latest lower-band
			// breakout bar.
			bool ShortEntryCond4 = All.Cross(ShortEntryCond3_PCL, C, index);
			ShortSetup[index] = If(PriceConfirmation == YesNo.No, ShortEntryCond1[index], ShortEntryCond2 && ShortEntryCond4);
			
		}

	}
}
