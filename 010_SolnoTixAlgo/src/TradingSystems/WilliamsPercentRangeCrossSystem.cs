/*
 * Generates long and short signals when Williams %R crosses user-chosen entry levels, with an
 * option to filter them. OnInitialize creates the %R indicator and the constant level series.
 * OnCalculate first marks raw setups, then sets each signal from either the raw setup or
 * All.SignalRemove applied to both setups, depending on SDS, and passes the result to
 * SetBuySellTriggers. The overbought, oversold and mid levels are only plotted and play no part in
 * the signals.
 */
namespace SolnoTix.Algo.TradingSystems
{
	using System;
	using System.Drawing;

	using SolnoTix.Algo.Attributes;
	using SolnoTix.Algo.Data;
	using SolnoTix.Algo.Enums;
	using SolnoTix.Algo.Interfaces;
	using SolnoTix.Algo.Indicators;

	[TradingSystem(
		"Williams Percent Range (%R) Cross System",
		"{C1922256-0F01-48F0-860C-C42592F99A71}",
		Format = @"Williams Percent Range (R) Cross System
R (%Period%) = %R%, R LL = %RLL%, R SL = %RSL%",
		IsOverlay = false,
		Description = @"
Overview

This trading system uses the Williams Percent Range (%R) indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Signal = %R crosses above its Long Entry Level

Short Signal = %R crosses below its Short Entry Level

You can choose to have the trading system generate all of its potential trading signals or to only generate signals like an ""always in the market"" system.

Note: This system`s Auto-Trade mode will always attempt to request orders based on the ""always in the market"" method of generating signals to help ensure that only one position is open at any given time even if the option to ""Alert for ALL Signals"" is in use.

"
	)]
	public class WilliamsPercentRangeCrossSystem : ExtendedTradingSystem
	{
		/// <summary>
		/// Created in OnInitialize. The R output reads through it, so R is only usable after
		/// initialization.
		/// </summary>
		private WilliamsPercentRangeIndicator _indicator;

		#region Parameters

		/// <summary>
		/// Only a lower bound is declared here, unlike the period parameters of the other systems.
		/// </summary>
		[Parameter("Williams %R Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1)]
		public int Period { get; set; }
		/// <summary>
		/// %R runs on a negative scale. The long level is therefore held to the upper half, -50 to
		/// 0, and the short level to the lower half, -100 to -50, and both default to the midline
		/// of -50.
		/// </summary>
		[Parameter("Williams %R Long Entry Level", ParameterType.Integer, DefaultValue = -50, MinValue = -50, MaxValue = 0)]
		public int RLL { get; set; }
		[Parameter("Williams %R Short Entry Level", ParameterType.Integer, DefaultValue = -50, MinValue = -100, MaxValue = -50)]
		public int RSL { get; set; }

		#endregion

		#region Outputs

		[Output("Williams %R", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkBlue)]
		public IIndicatorDataSeries R { get { return _indicator.R; } }
		[Output("Williams %R Long Entry Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Blue)]
		public IDataSeries RLLevel { get; private set; }
		[Output("Williams %R Short Entry Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Blue)]
		public IDataSeries RSLevel { get; private set; }
		[Output("Williams %R OB Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
		public IDataSeries ROBLevel { get; private set; }
		[Output("Williams %R Mid Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Grey)]
		public IDataSeries RMidLevel { get; private set; }
		[Output("Williams %R OS Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
		public IDataSeries ROSLevel { get; private set; }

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

			_indicator = CreateIndicator<WilliamsPercentRangeIndicator>(i =>
				{
					i.Periods = Period;
				});

			// Fixed guide levels at -20, -80 and -50, used for display only.
			ROBLevel = CreateConstantSeries(-20);
			ROSLevel = CreateConstantSeries(-80);
			RMidLevel = CreateConstantSeries(-50);

			// The int values of RLL and RSL are copied into these calls when initialization runs.
			RLLevel = CreateConstantSeries(RLL);
			RSLevel = CreateConstantSeries(RSL);
		}

		protected override void OnCalculate(int index)
		{
			// Setups are computed first because both signal lines below pass LongSetup and
			// ShortSetup as whole series, not just this bar's value.
			LongSetup[index] = All.Cross(R, RLLevel, index);
			ShortSetup[index] = All.Cross(RSLevel, R, index);

			// Both candidate values are ordinary method arguments, so SignalRemove is evaluated on
			// every bar even when SDS is AlertForAll.
			LongSignal[index] = If(SDS == SignalMethod.AlertForAll, LongSetup[index], All.SignalRemove(LongSetup, ShortSetup, index));
			ShortSignal[index] = If(SDS == SignalMethod.AlertForAll, ShortSetup[index], All.SignalRemove(ShortSetup, LongSetup, index));

			SetBuySellTriggers(index);
		}
	}
}
