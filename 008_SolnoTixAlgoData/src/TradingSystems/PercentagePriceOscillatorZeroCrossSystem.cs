/*
 * Generates long and short signals when PPO crosses the base class's constant zero line, and on
 * each bar sets trend triggers for PPO above or below zero.
 */
#region Imported Types

using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Attributes;

#endregion

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem(
        "Percentage Price Oscillator / Zero Cross System",
        "{AFC4AA51-EC19-4335-AF3D-79194A291D87}",
        Format = "Percentage Price Oscillator / Zero Cross System\nPPO = %PPO%, Signal = %PPO_Signal%, Histogram = %PPO_Histogram%",
        IsOverlay = false,
        Description =
@"
Overview

This trading system uses the Percentage Price Oscillator (PPO) to generate trading signals.

Long Entry = PPO crosses above Zero

Long Exit = PPO crosses below Zero

Short Entry = PPO crosses below Zero

Short Exit = PPO crosses above Zero
")]
    public class PercentagePriceOscillatorZeroCrossSystem : PercentagePriceOscillatorSystemBase
    {
        protected override void OnCalculate(int index)
        {
            // The zero line is a series so it can be passed to All.Cross; short swaps the
            // operands.
            LongSignal[index] = All.Cross(PPO, PPO_ZeroLine, index);
            ShortSignal[index] = All.Cross(PPO_ZeroLine, PPO, index);

            // When PPO is exactly zero, neither trend trigger is set.
            PpoSignalLongTrend[index] = PPO[index] > PPO_ZeroLine[index];
            PpoSignalShortTrend[index] = PPO[index] < PPO_ZeroLine[index];

            SetBuySellTriggers(index);
        }
    }
}
