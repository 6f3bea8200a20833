/*
 * Turns crossings between the PPO line and its signal line into long and short signals, and on
 * every bar marks which side of the signal line PPO is on as trend triggers. The series and
 * triggers it writes come from the base class.
 */
#region Imported Types

using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Attributes;

#endregion

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem(
        "Percentage Price Oscillator / Signal Line Cross System",
        "{7022C934-24C1-4D1D-90E6-2A210598D012}",
        Format = "Percentage Price Oscillator / Signal Line System\nPPO = %PPO%, Signal = %PPO_Signal%, Histogram = %PPO_Histogram%",
        IsOverlay = false,
        Description =
@"
Overview

This trading system uses the Percentage Price Oscillator (PPO) to generate trading signals.

Long Entry = PPO crosses above PPO Signal Line

Long Exit = PPO crosses below PPO Signal Line

Short Entry = PPO crosses below PPO Signal Line

Short Exit = PPO crosses above PPO Signal Line
")]
    public class PercentagePriceOscillatorSignalLineCrossSystem : PercentagePriceOscillatorSystemBase
    {
        protected override void OnCalculate(int index)
        {
            // Short uses the same cross test with the operands swapped.
            LongSignal[index] = All.Cross(PPO, PPO_Signal, index);
            ShortSignal[index] = All.Cross(PPO_Signal, PPO, index);

            // Strict comparisons, so on a bar where PPO equals the signal line neither trend
            // trigger is set.
            PpoSignalLongTrend[index] = PPO[index] > PPO_Signal[index];
            PpoSignalShortTrend[index] = PPO[index] < PPO_Signal[index];

            SetBuySellTriggers(index);
        }
    }
}
