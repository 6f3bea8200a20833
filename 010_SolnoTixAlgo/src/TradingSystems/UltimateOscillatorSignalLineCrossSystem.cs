/*
 * Smooths the Ultimate Oscillator into a moving-average signal line and signals long or short when
 * the oscillator crosses it. It also marks which side of the line the oscillator sits on. The
 * signal line is computed inside OnCalculate rather than by a separate indicator, so it fills bar
 * by bar alongside the signals that read it.
 */
namespace SolnoTix.Algo.TradingSystems
{
	using System;

	using SolnoTix.Algo.Attributes;
	using SolnoTix.Algo.Enums;
	using SolnoTix.Algo.Interfaces;
	using SolnoTix.Algo.Indicators;

	[TradingSystem(
		"Ultimate Oscillator / Signal Line Cross System",
		"{D4F28E80-D8FF-41E2-9752-CDA2319BA9D6}",
		Format = @"Ultimate Oscillator / Signal Line Cross System
Ultimate Osc. (%STPeriods%) = %UltimateOscillator%
Ultimate Osc. Signal Line (%SigPeriods%,%SigType%) = %UOSignalLine%",
		IsOverlay = false,
		Description = @"
Overview

This trading system uses the Ultimate Oscillator indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Ultimate Osc. crosses above Ultimate Osc. Signal Line

Long Exit = Ultimate Osc. crosses below Ultimate Osc. Signal Line

Short Entry = Ultimate Osc. crosses below Ultimate Osc. Signal Line

Short Exit = Ultimate Osc. crosses above Ultimate Osc. Signal Line
"
	)]
	public class UltimateOscillatorSignalLineCrossSystem : UltimateOscillatorCrossSystemBase
	{
		#region Parameters

		[Parameter("Ultimate Osc. Signal MA Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
		public int SigPeriods { get; set; }
		[Parameter("Ultimate Osc. Signal MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Simple)]
		public MovingAverageType SigType { get; set; }

		#endregion

		#region Outputs

		/// <summary>
		/// Written by index in OnCalculate from UltimateOscillator, SigPeriods and SigType.
		/// </summary>
		[Output("Ultimate Osc. Signal Line", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.DarkBlue)]
		public IIndicatorDataSeries UOSignalLine { get; set; }

		#endregion

		#region Triggers

		[Trigger("Ultimate Osc. Long Trend")]
		[Trend(Symbol.ArrowUp, OutputColor.Blue, ShowVerticalLines = true)]
		public ITriggerDataSeries UOSigLongTrend { get; set; }
		[Trigger("Ultimate Osc. Short Trend")]
		[Trend(Symbol.ArrowDown, OutputColor.Red, ShowVerticalLines = true)]
		public ITriggerDataSeries UOSigShortTrend { get; set; }

		#endregion

		protected override void OnInitialize()
		{
			base.OnInitialize();

			// Unlike the reversal system, these guide levels are fixed at 70, 30 and 50 and take
			// no part in the signals.
			UOOBLevel = CreateConstantSeries(70);
			UOOSLevel = CreateConstantSeries(30);
			UOMidLevel = CreateConstantSeries(50);
		}

		protected override void OnCalculate(int index)
		{
			// This must run before the crosses below, since they read UOSignalLine at the current
			// index.
			UOSignalLine[index] = All.Mov(index, UltimateOscillator, SigPeriods, SigType);
			LongSignal[index] = All.Cross(UltimateOscillator, UOSignalLine, index);
			ShortSignal[index] = All.Cross(UOSignalLine, UltimateOscillator, index);
			// The comparisons are strict, so when the oscillator equals its signal line both trend
			// flags are false.
			UOSigLongTrend[index] = UltimateOscillator[index] > UOSignalLine[index];
			UOSigShortTrend[index] = UltimateOscillator[index] < UOSignalLine[index];

			SetBuySellTriggers(index);
		}
	}
}
