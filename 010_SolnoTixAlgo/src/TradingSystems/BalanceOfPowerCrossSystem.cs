/*
 * Produces long and short signals when the Balance of Power indicator crosses zero, plus trend
 * markers for every bar it stays above or below zero. OnInitialize builds the indicator with the
 * smoothing Period and MAType and creates a constant zero series. OnCalculate derives the
 * crossings and trend flags from these before calling SetBuySellTriggers.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
	[TradingSystem("Balance of Power Cross System", "{44DC6B99-11B8-4579-B1F9-61E01C6F73C0}", IsOverlay = false, Description = @"
Overview

This trading system uses the Balance of Power indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = BOP crosses above zero

Long Exit = BOP crosses below zero

Short Entry = BOP crosses below zero

Short Exit = BOP crosses above zero

", Format = "Balance of Power Cross System\r\nBOP (%Period%,%MAType%) = %BOP%")]
	public class BalanceOfPowerCrossSystem : ExtendedTradingSystem
	{
		private BalanceOfPowerIndicator _indicator;

		[Parameter("BOP Smoothing Periods", ParameterType.Integer, MinValue = 1, DefaultValue = 14, MaxValue = 9999)]
		public int Period { get; set; }

		[Parameter("BOP Smoothing Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
		public MovingAverageType MAType { get; set; }

		[Output("Balance of Power", Color = OutputColor.Black, Style = LineStyle.Histogram, Thickness = 1)]
		public IIndicatorDataSeries BOP
		{
			// Delegates to the inner indicator, so it must not be read before OnInitialize has
			// run.
			get { return _indicator.BOP; }
		}
		
		[Output("BOP Zero Level", Color = OutputColor.Black, Style = LineStyle.Dash, Thickness = 1)]
		public IDataSeries BopZero { get; private set; }
		
		[Trend(Symbol.ArrowUp, OutputColor.Blue)]
		[Trigger("BopLongTrend")]
		public ITriggerDataSeries BopLongTrend { get; set; }
		
		[Trend(Symbol.ArrowDown, OutputColor.Red)]
		[Trigger("BopShortTrend")]
		public ITriggerDataSeries BopShortTrend { get; set; }

		protected override void OnInitialize()
		{
			base.OnInitialize();

			// The system's Period and MAType map onto the indicator's SmPer and SmType.
			_indicator = CreateIndicator<BalanceOfPowerIndicator>(i =>
			{
				i.SmPer = Period;
				i.SmType = MAType;
			});

			BopZero = CreateConstantSeries(0.0);
		}

		protected override void OnCalculate(int index)
		{
			LongSignal[index] = All.Cross(BOP, BopZero, index);
			// Swapping the operands catches the crossing from above.
			ShortSignal[index] = All.Cross(BopZero, BOP, index);
			
			// The comparisons are strict: a bar where BOP equals zero sets neither trend flag, and
			// a bar can be in a trend without any crossing.
			BopLongTrend[index] = BOP[index] > BopZero[index];
			BopShortTrend[index] = BOP[index] < BopZero[index];

			SetBuySellTriggers(index);
		}

	}
}
