/*
 * Gives a long signal when the PPO line crosses above its signal line and a short signal when it
 * crosses back below, and marks trend on every bar by which line is higher. All series and trigger
 * attributes come from PercentagePriceOscillatorSystemBase; only the per-bar calculation is
 * defined here.
 */
#region Imports

using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;


#endregion

namespace SolnoTix.Algo.TradingSystems
{
	[TradingSystem("Percentage Price Oscillator / Signal Line Cross System", 
                   "{7022C934-24C1-4D1D-90E6-2A210598D012}",
                   Format = "Percentage Price Oscillator / Signal Line System\r\n"+
                   	        "PPO = %PPO%, Signal = %PPO_Signal%, Histogram = %PPO_Histogram%",
                   IsOverlay = false, 
                   Description = @"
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
			// Swapping the Cross arguments on the next line makes the same test fire when PPO
			// crosses below its signal line.
			LongSignal[index] = All.Cross(PPO, PPO_Signal, index); 	

			ShortSignal[index] = All.Cross(PPO_Signal, PPO, index);	
		
			// Trend filters
			PpoSignalLongTrend[index] = PPO[index] > PPO_Signal[index];
			// Both trend flags are strict, so a bar where the lines are equal is in neither trend.
			PpoSignalShortTrend[index] = PPO[index] < PPO_Signal[index];

			// Called after the signals and trend flags for this index are set.
			SetBuySellTriggers(index);
		}
	}
}
