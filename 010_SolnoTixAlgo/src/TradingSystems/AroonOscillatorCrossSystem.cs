/*
 * Turns zero-line crossings of the Aroon Oscillator into long and short signals. OnInitialize
 * builds the oscillator with the chosen Period and a constant zero series. Each OnCalculate then
 * tests the oscillator against that series in both directions and passes the flags to
 * SetBuySellTriggers.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
	[TradingSystem("Aroon Oscillator Cross System", "{0F0A0205-9A4A-410A-861C-9647C28E25D2}", IsOverlay = false, Description = @"
Overview

This trading system uses the Aroon Oscillator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Aroon Oscillator crosses above zero

Long Exit = Aroon Oscillator crosses below zero

Short Entry = Aroon Oscillator crosses below zero

Short Exit = Aroon Oscillator crosses above zero

", Format = "Aroon Oscillator Cross System\r\nAroon Oscillator (%Period%) = %AroonOsc%")]
	public class AroonOscillatorCrossSystem : ExtendedTradingSystem
	{
		private AroonOscillator _aroonOscillator;

		[Parameter("Aroon Oscillator Periods", ParameterType.Integer, MinValue = 1, DefaultValue = 14, MaxValue = 9999)]
		public int Period { get; set; }

		[Output("Aroon Oscillator", Color = OutputColor.DarkBlue, Style = LineStyle.Histogram, Thickness = 1)]
		public IIndicatorDataSeries AroonOsc
		{
			// Exposes the inner indicator's series, so it can only be read once OnInitialize has
			// created _aroonOscillator.
			get { return _aroonOscillator.AroonOsc; }
		}
		
		[Output("Aroon Osc. Zero Level", Color = OutputColor.Black, Style = LineStyle.Dash, Thickness = 1)]
		public IDataSeries AroonZero { get; private set; }

		protected override void OnInitialize()
		{
			base.OnInitialize();

			_aroonOscillator = CreateIndicator<AroonOscillator>(i =>
			{
				i.Period = Period;
			});

			// A series holding 0.0 at every bar; it is plotted as the zero line and serves as the
			// second operand of Cross.
			AroonZero = CreateConstantSeries(0.0);

		}

		protected override void OnCalculate(int index)
		{
			LongSignal[index] = All.Cross(AroonOsc, AroonZero, index);
			// The same test with the operands swapped gives the crossing in the opposite
			// direction.
			ShortSignal[index] = All.Cross(AroonZero, AroonOsc, index);
			
			SetBuySellTriggers(index);
		}

	}
}
