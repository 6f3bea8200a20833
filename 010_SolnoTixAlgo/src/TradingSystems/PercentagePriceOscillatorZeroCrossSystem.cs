/*
 * Signals when PPO crosses the constant zero line from PercentagePriceOscillatorSystemBase: long
 * on a cross above, short on a cross below, with trend flags set by the sign of PPO on each bar.
 */
#region Imports

using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;


#endregion

namespace SolnoTix.Algo.TradingSystems
{
	[TradingSystem("Percentage Price Oscillator / Zero Cross System", 
                   "{AFC4AA51-EC19-4335-AF3D-79194A291D87}",
                   Format = "Percentage Price Oscillator / Zero Cross System\r\n" +
                            "PPO = %PPO%, Signal = %PPO_Signal%, Histogram = %PPO_Histogram%",
                   IsOverlay = false, 
                   Description = @"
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
			LongSignal[index] = All.Cross(PPO, PPO_ZeroLine, index);
			// The argument order is reversed from the long line, so this fires when PPO drops
			// below zero.
			ShortSignal[index] = All.Cross(PPO_ZeroLine, PPO, index);
			
			// Trend filters
			PpoSignalLongTrend[index] = PPO[index] > PPO_ZeroLine[index];
			// A PPO of exactly 0 sets neither trend flag, because both comparisons are strict.
			PpoSignalShortTrend[index] = PPO[index] < PPO_ZeroLine[index];

			SetBuySellTriggers(index);
		}
	}
}
