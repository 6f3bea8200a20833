/*
 * Signals reversals off the Bollinger Bands from one-bar or two-bar candle patterns. It adds an
 * Open series to the close, high, low and band series supplied by the base class. The base class
 * calls IntermediateCalculations each bar after the bands are set, and the setups here depend only
 * on the current and previous bar.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
	[TradingSystem("Bollinger Bands Reversal System", "{94B917E0-D926-4155-8CB8-C46E6D4682C6}", IsOverlay = true, Description = @"
Overview

This trading system uses the Bollinger Bands to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = Price reverses from the Lower Bollinger Band using either a 1-bar or 2-bar reversal formation.

Long 1-Bar Formation = Close price > Open price AND Close price > Lower Band AND Low price <= Lower Band

Long 2-Bar Formation = Close price > Open price AND Close price > Lower Band AND Close price > Open price 1 bar ago AND Close price 1 bar ago < Open price 1 bar ago AND Low price 1 bar ago <= Lower Band 1 bar ago


Short Signal = Price reverses from the Upper Bollinger Band using either a 1-bar or 2-bar reversal formation.

Short 1-Bar Formation = Close price < Open price AND Close price < Upper Band AND High price >= Upper Band

Short 2-Bar Formation = Close price < Open price AND Close price < Upper Band AND Close price < Open price 1 bar ago AND Close price 1 bar ago > Open price 1 bar ago AND High price 1 bar ago >= Upper Band 1 bar ago

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.
", Format = "Bollinger Bands Reversal System\r\nUB / MB / LB (%Price%,%Period%,%MAType%,%StandardDeviations%) = %UB% / %MB% / %LB%")]
	public class BollingerBandsReversalSystem : BollingerBandsSystemBase
	{
		// Open prices; the base class provides only close, high and low.
		private IDataSeries _o;
		
		protected override void OnInitialize()
		{
			base.OnInitialize ();
			
			_o = CreateSeries(DataSeriesType.Open);
		}
		
		protected override void IntermediateCalculations(int index)
		{
			// short signals
			var ShortRule1 = C[index] < _o[index] && C[index] < UB[index] && H[index] >= UB[index];
			// Two-bar short pattern: the prior bar was up and reached the upper band, and this
			// down bar closes below both the band and the prior open. Ref with -1 reads the
			// previous bar.
			var ShortRule2 = C[index] < _o[index] && C[index] < UB[index] && C[index] < All.Ref(_o, index, -1) && All.Ref(C, index, -1) > All.Ref(_o, index, -1) && All.Ref(H, index, -1) >= All.Ref(UB, index, -1);
			// Either pattern is enough; the long side below mirrors both using the lower band and
			// the low.
			ShortSetup[index] = ShortRule1 || ShortRule2;
			
			// long signals
			var LongRule1 = C[index] > _o[index] && C[index] > LB[index] && L[index] <= LB[index];
			var LongRule2 = C[index] > _o[index] && C[index] > LB[index] && C[index] > All.Ref(_o, index, -1) && All.Ref(C, index, -1) < All.Ref(_o, index, -1) && All.Ref(L, index, -1) <= All.Ref(LB, index, -1);
			LongSetup[index] = LongRule1 || LongRule2;
		}

	}
}
