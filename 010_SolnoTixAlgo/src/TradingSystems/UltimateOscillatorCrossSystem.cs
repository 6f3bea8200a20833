namespace SolnoTix.Algo.TradingSystems
{
	using SolnoTix.Algo.Attributes;
	using SolnoTix.Algo.Enums;
	using SolnoTix.Algo.Interfaces;
	using SolnoTix.Algo.Indicators;

	[TradingSystem(
		"Ultimate Oscillator Cross System",
		"{4F9449A8-AD11-41D5-8711-C393CB6D5551}",
		Format = @"Ultimate Oscillator Cross System
Ultimate Osc. (%STPeriods%) = %UltimateOscillator%, UO LL = %UOLL%, UO SL = %UOSL%",
		IsOverlay = false,
		Description = @"
Overview

This trading system uses the Ultimate Oscillator indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = Ultimate Oscillator crosses above its Long Entry Level

Short Signal = Ultimate Oscillator crosses below its Short Entry Level

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.
"
	)]
	public class UltimateOscillatorCrossSystem : UltimateOscillatorCrossSystemBase
	{
		#region Parameters

		[Parameter("Ultimate Osc. Long Entry Level", ParameterType.Integer, DefaultValue = 50, MinValue = 50, MaxValue = 100)]
		public int UOLL { get; set; }
		[Parameter("Ultimate Osc. Short Entry Level", ParameterType.Integer, DefaultValue = 50, MinValue = 0, MaxValue = 50)]
		public int UOSL { get; set; }

		#endregion

		#region Outputs

		[Output("Ultimate Osc. Long Entry Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Blue)]
		public IDataSeries UOLLevel { get; private set; }
		[Output("Ultimate Osc. Short Entry Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Blue)]
		public IDataSeries UOSLevel { get; private set; }

		#endregion

		#region Enums

		[Parameter("Method for Generating Signals", ParameterType.Enumeration, DefaultValue = SignalMethod.AlertForAll)]
		public SignalMethod SDS { get; set; }

		#endregion

		#region Triggers
		/// <summary>
		/// Sets a trigger which suggests that you may be able to take a potential trading opportunity if you are using this trading system as a building block for your own trading tools.
		/// </summary>
		public ITriggerDataSeries LongSetup { get; set; }

		/// <summary>
		/// Sets a trigger which suggests that you may be able to take a potential trading opportunity if you are using this trading system as a building block for your own trading tools.
		/// </summary>
		public ITriggerDataSeries ShortSetup { get; set; }

		#endregion

		protected override void OnInitialize()
		{
			base.OnInitialize();

			// The 70, 30 and 50 guide lines are fixed for display only. The signals use UOLLevel
			// and UOSLevel instead.
			UOOBLevel = CreateConstantSeries(70);
			UOOSLevel = CreateConstantSeries(30);
			UOMidLevel = CreateConstantSeries(50);

			// The level is read once at this point; changing UOLL later does not move the line.
			UOLLevel = CreateConstantSeries(UOLL);
			UOSLevel = CreateConstantSeries(UOSL);
		}

		protected override void OnCalculate(int index)
		{
			// The long level is limited to 50 to 100 and the short level to 0 to 50. With the
			// defaults both are 50, so a single cross of 50 produces exactly one of the two
			// setups.
			LongSetup[index] = All.Cross(UltimateOscillator, UOLLevel, index);
			// The arguments are swapped compared with the long test, so this flags a downward
			// cross through the short level.
			ShortSetup[index] = All.Cross(UOSLevel, UltimateOscillator, index);

			// With AlertForAll every setup passes through unchanged. Otherwise SignalRemove
			// filters the setups so that two signals of the same side do not fire in a row, which
			// gives an always-in-the-market sequence.
			LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
			ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));

			SetBuySellTriggers(index);
		}
	}
}
