/*
 * Runs the bull/bear reversal logic of its base class on Heikin-Ashi candles instead of plain
 * prices. Only initialization is overridden. After the base setup, C is set to the Heikin-Ashi
 * close series and O to the Heikin-Ashi open series. Any base logic that reads C and O therefore
 * works on Heikin-Ashi values.
 */
using System.ComponentModel;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
	[TradingSystem("Bull / Bear Heikin-Ashi Candlesticks Reversal System", "{9F5CD845-6FE8-4461-87E6-50E96A9C4C87}", IsOverlay = true,
		Format = "Bull / Bear Heikin-Ashi Candlesticks Reversal System\r\n" +
				 "# of Bull / Bear H.A. Candles for Reversal = %NumBullHaCandles% / %NumBearHaCandles%",
		Description = @"
Overview

This trading system uses the Heikin-Ashi Candlesticks to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = a Bull (i.e. its Close price is greater than its Open price) Heikin-Ashi candlestick forms; you may choose the # of consecutive Bull candlesticks required to trigger this alert

Short Signal = a Bear (i.e. its Close price is less than its Open price) Heikin-Ashi candlestick forms; you may choose the # of consecutive Bear candlesticks required to trigger this alert

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

")]
	public class BullBearHeikinAshiCandlesticksReversalSystem : BullBearReversalSystemBase
	{
		protected override void OnInitialize()
		{
			// Base setup runs first, so that C and O end initialization holding the Heikin-Ashi
			// series whatever the base assigns to them.
			base.OnInitialize();
            C = CreateSeries(DataSeriesType.HaClose);
			O = CreateSeries(DataSeriesType.HaOpen);
		}
	}
}
