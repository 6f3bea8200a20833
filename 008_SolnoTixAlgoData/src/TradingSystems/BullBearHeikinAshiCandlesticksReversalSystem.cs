/*
 * A bull/bear reversal system that feeds Heikin-Ashi candles to its base class. After the base's
 * initialization it sets the inherited C and O to the HaClose and HaOpen series. Any use of C and
 * O inherited from the base therefore reads Heikin-Ashi values rather than the raw bar's prices.
 */
using IxneDor.Algo;
using SolnoTix.Algo.Attributes;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Bull / Bear Heikin-Ashi Candlesticks Reversal System", "{9F5CD845-6FE8-4461-87E6-50E96A9C4C87}",
        Format =
            "Bull / Bear Heikin-Ashi Candlesticks Reversal System\n# of Bull / Bear H.A. Candles for Reversal = %NumBullHaCandles% / %NumBearHaCandles%",
        IsOverlay = true, Description = @"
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
            base.OnInitialize();

            // These are assigned after base.OnInitialize, so they are the series left in place
            // even if the base also sets C or O during its own initialization. Both are ready
            // before the first Calculate.
            C = CreateSeries(DataSeriesType.HaClose);
            O = CreateSeries(DataSeriesType.HaOpen);
        }

    }
}
