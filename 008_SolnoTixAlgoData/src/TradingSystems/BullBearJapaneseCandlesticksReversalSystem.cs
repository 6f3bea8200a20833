/*
 * A bull/bear reversal system driven by ordinary candles. After the base class initializes, it
 * sets the inherited C and O to the bar's Close and Open series, so the inherited logic compares
 * raw prices. Apart from these two series, it is identical to the Heikin-Ashi variant.
 */
using IxneDor.Algo;
using SolnoTix.Algo.Attributes;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Bull / Bear Japanese Candlesticks Reversal System",
        "{E3115F7C-1267-4548-91AF-B877206A05FD}",
        Format =
            "Bull / Bear Japanese Candlesticks Reversal System\n# of Bull / Bear Candles for Reversal = %NumBullHaCandles% / %NumBearHaCandles%",
        IsOverlay = true, Description = @"
Overview

This trading system uses the Japanese Candlesticks to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = a Bull (i.e. its Close price is greater than its Open price) Japanese candlestick forms; you may choose the # of consecutive Bull candlesticks required to trigger this alert

Short Signal = a Bear (i.e. its Close price is less than its Open price) Japanese candlestick forms; you may choose the # of consecutive Bear candlesticks required to trigger this alert

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

")]
    public class BullBearJapaneseCandlesticksReversalSystem : BullBearReversalSystemBase
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Setting both series after base.OnInitialize means these assignments win over any
            // made during the base's own initialization. It also means C and O are set before the
            // host calls Calculate.
            C = CreateSeries(DataSeriesType.Close);
            O = CreateSeries(DataSeriesType.Open);
        }
    }
}
