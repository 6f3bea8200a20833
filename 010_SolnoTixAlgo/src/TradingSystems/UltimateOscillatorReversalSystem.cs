/*
 * Trades Ultimate Oscillator reversals out of user-set overbought and oversold zones, with
 * separate entry and exit triggers. Two private flags carry whether a long or short trade is
 * considered open from one bar to the next, so OnCalculate must be called in index order. Each bar
 * it computes zone flags and crosses, derives entries and exits from the flags left by the
 * previous bar, and then updates the flags. Orders are gated on live position counts here instead
 * of going through SetBuySellTriggers.
 */
namespace SolnoTix.Algo.TradingSystems
{
	using SolnoTix.Algo.Attributes;
	using SolnoTix.Algo.Enums;
	using SolnoTix.Algo.Interfaces;
	using SolnoTix.Algo.Indicators;

	[TradingSystem(
		"Ultimate Oscillator Reversal System",
		"{7713C630-88B1-491E-A965-3260149833F0}",
		Format = @"Ultimate Oscillator Reversal System
Ultimate Osc. (%STPeriods%) = %UltimateOscillator%, UO OB/OS Levels = %UOOBL% / %UOOSL%",
		IsOverlay = false,
		Description = @"
Overview

This trading system uses the Ultimate Oscillator indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Ultimate Oscillator crosses above its OverSold Level

Long Exit = Ultimate Oscillator crosses below its OverBought Level, its Mid Level, or its OverSold Level

Short Entry = Ultimate Oscillator crosses below its OverBought Level

Short Exit = Ultimate Oscillator crosses above its OverSold Level, its Mid Level, or its OverBought Level
"
	)]
	public class UltimateOscillatorReversalSystem : UltimateOscillatorCrossSystemBase, INotAlwaysInTheMarket
	{
		#region Parameters

		[Parameter("Ultimate Osc. OverBought Level", ParameterType.Integer, DefaultValue = 70, MinValue = 50, MaxValue = 100)]
		public int UOOBL { get; set; }
		[Parameter("Ultimate Osc. OverSold Level", ParameterType.Integer, DefaultValue = 30, MinValue = 0, MaxValue = 50)]
		public int UOOSL { get; set; }

		/// <summary>
		/// These hold state from the previous OnCalculate call. They start false, so the first long
		/// or short entry needs no prior exit.
		/// </summary>
		private bool LongTradeAlert = false;
		private bool ShortTradeAlert = false;

		#endregion

		#region Triggers

		[Trigger("Ultimate Osc. OB Zone")]
		[Trend(Symbol.Exclamation, OutputColor.Red, SymbolColor = OutputColor.Red)]
		public ITriggerDataSeries UOOBZone { get; set; }
		[Trigger("Ultimate Osc. OS Zone")]
		[Trend(Symbol.Exclamation, OutputColor.Blue, SymbolColor = OutputColor.Blue)]
		public ITriggerDataSeries UOOSZone { get; set; }

		[Trigger("Long Exit Signal")]
		[Graphics(Symbol.Exit, OutputColor.Blue, SymbolLocation.Above)]
		[Alert("Long exit signal detected!", "others")]
		public ITriggerDataSeries LongExitSignal { get; set; }
		[Trigger("Short exit Signal")]
		[Graphics(Symbol.Exit, OutputColor.Red, SymbolLocation.Below)]
		[Alert("Short exit signal detected!", "others")]
		public ITriggerDataSeries ShortExitSignal { get; set; }
		#endregion

		protected override void OnInitialize()
		{
			base.OnInitialize();

			UOOBLevel = CreateConstantSeries(UOOBL);
			UOOSLevel = CreateConstantSeries(UOOSL);
			UOMidLevel = CreateConstantSeries(50);
		}
		protected override void OnCalculate(int index)
		{
			// Zone tests are inclusive: with the default 70, a reading of exactly 70 already
			// counts as overbought.
			UOOBZone[index] = UltimateOscillator[index] >= UOOBLevel[index];
			UOOSZone[index] = UltimateOscillator[index] <= UOOSLevel[index];

			bool longEntry = All.Cross(UltimateOscillator, UOOSLevel, index);
			bool longExit1 = All.Cross(UOOSLevel, UltimateOscillator, index);
			bool longExit2 = All.Cross(UOOBLevel, UltimateOscillator, index);
			bool longExit3 = All.Cross(UOMidLevel, UltimateOscillator, index);
			// A long is exited on a downward cross of any of the three levels, and the short exit
			// below mirrors this with upward crosses.
			var longExit = longExit1 || longExit2 || longExit3;
			bool shortEntry = All.Cross(UOOBLevel, UltimateOscillator, index);
			bool shortExit1 = All.Cross(UltimateOscillator, UOOBLevel, index);
			bool shortExit2 = All.Cross(UltimateOscillator, UOOSLevel, index);
			bool shortExit3 = All.Cross(UltimateOscillator, UOMidLevel, index);
			var shortExit = shortExit1 || shortExit2 || shortExit3;

			// Because && binds tighter than ||, a long entry needs no long flagged and either no
			// short flagged or a short exit on the same bar.
			LongSignal[index] = !LongTradeAlert && !ShortTradeAlert && longEntry || (!LongTradeAlert && shortExit && longEntry);
			LongExitSignal[index] = LongTradeAlert && longExit;

			ShortSignal[index] = !ShortTradeAlert && !LongTradeAlert && shortEntry || (!ShortTradeAlert && longExit && shortEntry);
			ShortExitSignal[index] = ShortTradeAlert && shortExit;

			// The flags are updated after the signals, so this bar's entries and exits were
			// decided from the previous bar's state.
			LongTradeAlert = All.SignalFlag(LongSignal, LongExitSignal, index);
			ShortTradeAlert = All.SignalFlag(ShortSignal, ShortExitSignal, index);

			// Orders open only when no position of that side exists and close only when one does,
			// whatever the trade flags say.
			OpenBuy[index] = Trading.GetBuyPositionCount() == 0 && LongSignal[index];
			CloseBuy[index] = Trading.GetBuyPositionCount() > 0 && LongExitSignal[index];
			OpenSell[index] = Trading.GetSellPositionCount() == 0 && ShortSignal[index];
			CloseSell[index] = Trading.GetSellPositionCount() > 0 && ShortExitSignal[index];
		}
	}
}
