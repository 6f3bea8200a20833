/*
 * Signals a long when the detrended price oscillator crosses above zero and a short when it
 * crosses below. OnInitialize creates the oscillator with the chosen price type and period, plus a
 * constant zero series to cross against. Each bar, OnCalculate writes both signals and two trend
 * flags, then calls SetBuySellTriggers.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
	[TradingSystem("Detrended Price Oscillator (DPO) Cross System", "{9BD43B73-1BC8-4C43-A242-F878D9AC0D35}", IsOverlay = false,
		Format = "Detrended Price Oscillator (DPO) Cross System\r\n" +
				 "DPO (%PriceType%,%Period%) = %DPOsc%",
		Description = @"
Overview

This trading system uses the Detrended Price Oscillator (DPO) to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = DPO crosses above zero

Long Exit = DPO crosses below zero

Short Entry = DPO crosses below zero

Short Exit = DPO crosses above zero

")]
	[LevelLine(0, Color=OutputColor.Black, Style=LineStyle.Dash)]
	public class DetrendedPriceOscillatorCrossSystem : ExtendedTradingSystem
	{
		DetrendedPriceOscillatorIndicator _indicator;
		/// <summary>
		/// Constant zero series that gives Cross a series to compare the oscillator with.
		/// </summary>
		IDataSeries DpoZero;
		//-> Inputs
		[Parameter("DPO Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType PriceType
		{ get; set; }

		[Parameter("DPO Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1)]
		public int Period
		{ get; set; }


		//>> Plots
		[Output("Osc", Color = OutputColor.Blue, Style = LineStyle.Solid, Thickness = 1)]
		public IIndicatorDataSeries DPOsc { get { return _indicator.DPOsc; } }


		[Trigger("BopLongTrend")]
		[Trend(Symbol.ArrowUp, OutputColor.Blue)]
		public ITriggerDataSeries DpoLongTrend { get; set; }


		[Trend(Symbol.ArrowDown, OutputColor.Red)]
		[Trigger("BopShortTrend")]
		public ITriggerDataSeries DpoShortTrend { get; set; }



		protected override void OnInitialize()
		{
			base.OnInitialize();

			_indicator = CreateIndicator<DetrendedPriceOscillatorIndicator>(e =>
			{
				e.Period = Period;
				e.PriceType = PriceType;
			});

			DpoZero = CreateConstantSeries(0);
		}


		protected override void OnCalculate(int index)
		{
			// Swapping the arguments between these two lines tests each crossing direction.
			LongSignal[index] = All.Cross(DPOsc, DpoZero, index);
			ShortSignal[index] = All.Cross(DpoZero, DPOsc, index);
			// Both comparisons are strict, so a bar with the oscillator exactly at zero sets
			// neither trend flag.
			DpoLongTrend[index] = DPOsc[index] > 0;
			DpoShortTrend[index] = DPOsc[index] < 0;
			// Called after the signals are written, so it uses this bar's values.
			SetBuySellTriggers(index);
		}
	}
}
