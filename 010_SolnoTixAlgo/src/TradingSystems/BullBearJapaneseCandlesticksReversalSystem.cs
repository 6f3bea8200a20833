/*
 * Supplies candle data to the bull/bear reversal logic of BullBearReversalSystemBase, whose
 * OnCalculate counts runs of bullish and bearish candles from C and O; here those series are
 * filled with the plain close and open prices.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
	[TradingSystem("Bull / Bear Japanese Candlesticks Reversal System", "{E3115F7C-1267-4548-91AF-B877206A05FD}", IsOverlay = true, Description = @"
Overview

This trading system uses the Japanese Candlesticks to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = a Bull (i.e. its Close price is greater than its Open price) Japanese candlestick forms; you may choose the # of consecutive Bull candlesticks required to trigger this alert

Short Signal = a Bear (i.e. its Close price is less than its Open price) Japanese candlestick forms; you may choose the # of consecutive Bear candlesticks required to trigger this alert

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

", Format = "Bull / Bear Japanese Candlesticks Reversal System\r\n# of Bull / Bear Candles for Reversal = %NumBullHaCandles% / %NumBearHaCandles%")]
	public class BullBearJapaneseCandlesticksReversalSystem : BullBearReversalSystemBase
	{
		/// <summary>
		/// The base class leaves C and O unset, yet its OnCalculate and run counting read both, so
		/// they must be assigned here before any calculation.
		/// </summary>
		protected override void OnInitialize()
		{
			base.OnInitialize();
			
			C = CreateSeries(DataSeriesType.Close);
			O = CreateSeries(DataSeriesType.Open);
		}

	}
}
