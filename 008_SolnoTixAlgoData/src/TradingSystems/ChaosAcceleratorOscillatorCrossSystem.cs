namespace SolnoTix.Algo.Data.TradingSystems
{
	using IxneDor.Algo;
	using SolnoTix.Enums;
	using IxneDor.Algo.Interfaces;
	using SolnoTix.Algo.Attributes;
	using SolnoTix.Algo.Data.Indicators;
	using SolnoTix.Algo.Enums;
	using SolnoTix.Algo.Interfaces;
	using SolnoTix.Algo.Utilities;

	/// <summary>
	/// The ChaosAcceleratorOscillatorCrossSystem class that represents the Chaos Accelerator Oscillator Cross Trading Strategy.
	/// This class inherits from the ExtendedTradingSystem class.
	/// </summary>
	[TradingSystem("Chaos Accelerator Oscillator Cross System",
		"{1806CBBF-807C-4256-95CA-1B83B0AF66C0}",
		Format = "Chaos Accelerator Oscillator Cross System\n" +
				 "Chaos AC Osc. (%PriceType%,%ShortMAPer%,%LongMAPer%,%SignalMaPer%) = %AC%",
		IsOverlay = false, Description = @"
Overview

This trading system uses the Chaos Accelerator Oscillator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Chaos Accelerator Oscillator crosses above zero

Long Exit = Chaos Accelerator Oscillator crosses below zero

Short Entry = Chaos Accelerator Oscillator crosses below zero

Short Exit = Chaos Accelerator Oscillator crosses above zero
		
")]
	[LevelLine(0, Style = LineStyle.Points, Color = OutputColor.Black)]
	public class ChaosAcceleratorOscillatorCrossSystem : ExtendedTradingSystem
	{
		#region Indicators

		/// <summary>
		/// Created once in OnInitialize; the AC output reads through it.
		/// </summary>
		private ChaosAcceleratorOscillatorIndicator _indicator;

		#endregion

		#region Parameters

		/// <summary>
		/// This parameter specifies the price data series to be used with the Chaos Accelerator Oscillator (i.e. the _indicator's parent Chaos AO). The default value is the median price data series.
		/// </summary>
		[Parameter("Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice)]
		public DataSeriesType PriceType { get; set; }

		/// <summary>
		/// This parameter specifies the number of periods required by the Chaos Accelerator Oscillator's faster (default = 5) moving average indicator. The default value is 5.
		/// </summary>
		[Parameter("Chaos AC Osc. Fast MA Periods", ParameterType.Integer, DefaultValue = 5, MinValue = 1, IsReadOnly = true)]
		public int ShortMAPer { get; set; }

		/// <summary>
		/// This parameter specifies the number of periods required by the Chaos Accelerator Oscillator's slower (default = 34) moving average indicator. The default value is 34.
		/// </summary>
		[Parameter("Chaos AC Osc. Slow MA Periods", ParameterType.Integer, DefaultValue = 34, MinValue = 1, IsReadOnly = true)]
		public int LongMAPer { get; set; }

		/// <summary>
		/// This parameter specifies the number of periods required by the Chaos Accelerator Oscillator's signal line (defaul = 5) generator moving average indicator. The default value is 5.
		/// </summary>
		[Parameter("Signal MA Periods", ParameterType.Integer, DefaultValue = 5, MinValue = 1, IsReadOnly = true)]
		public int SignalMAPer { get; set; }

		/// <summary>
		/// This output contains the Chaos Accelerator Oscillator's _indicator line.
		/// </summary>
		[Output("AC", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Black)]
		public IIndicatorDataSeries AC
		{
			// Returns the indicator's series directly; the colour split and the zero crossings
			// read the same values.
			get { return _indicator.AC; }
		}

		/// <summary>
		/// This output contains the output representing the Chaos Acceleration Oscillator's _indicator line where it is greater than or equal to the previous value.
		/// </summary>
		[Output("AC-Green", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Green)]
		public IIndicatorDataSeries ACGreen { get; set; }

		/// <summary>
		/// This output contains the output representing the Chaos Acceleration Oscillator's _indicator line where it is less than to the previous value.
		/// </summary>
		[Output("AC-Red", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Red)]
		public IIndicatorDataSeries ACRed { get; set; }

		/// <summary>
		/// This action is triggered when _indicator plots an upward trend for the Chaos Acceleration Oscillator.
		/// </summary>
		[Trigger("Chaos AC Long Trend")]
		public ITriggerDataSeries AcLongTrend { get; set; }

		/// <summary>
		/// This action is triggered when _indicator plots an downward trend for the Chaos Acceleration Oscillator.
		/// </summary>
		[Trigger("Chaos AC Short Trend")]
		public ITriggerDataSeries AcShortTrend { get; set; }

		#endregion

		#region Initialize Indicators

		/// <summary>
		/// Overridden OnInitialize method that initializes the indicators used by the trading system at start-up.
		/// </summary>
		protected override void OnInitialize()
		{
			// Base initialization runs first so the inherited signal series exist before
			// OnCalculate uses them.
			base.OnInitialize();

			// The fast, slow and signal periods are marked read-only as parameters, so normally
			// only the defaults of 5, 34 and 5 reach the indicator.
			_indicator = CreateIndicator
				<ChaosAcceleratorOscillatorIndicator>(e =>
				{
					e.PriceType = this.PriceType;
					e.ShortMAPer = this.ShortMAPer;
					e.LongMAPer = this.LongMAPer;
					e.SignalMAPer = this.SignalMAPer;
				});

			// A constant zero series lets All.Cross test the oscillator against zero.
			ACZero = CreateConstantSeries(0);
		}

		#endregion

		#region Trading Logic

		private IDataSeries ACZero;

		/// <summary>
		/// Overridden OnCalculate method sets the trading rules. This is where all your trading logic is contained.
		/// </summary>
		protected override void OnCalculate(int index)
		{
			// Plot bars in green when the current _indicator value is greater than the 
			// previous value, or red when the current _indicator value is less than the
			// previous value.
			ACGreen[index] = If(AC[index].GreaterOrEqual(AC[index + 1]), AC[index], double.NaN);
			// The two colour series are exclusive: equality goes to green, and a bar gets NaN in
			// the series that does not apply, so only one histogram is drawn per bar.
			ACRed[index] = If(AC[index].Less(AC[index + 1]), AC[index], double.NaN);

			// Trading rules
			LongSignal[index] = All.Cross(AC, ACZero, index);
			// Arguments are swapped from the long test, so this fires when AC falls through zero.
			ShortSignal[index] = All.Cross(ACZero, AC, index);
			// An AC of exactly 0 sets neither trend trigger.
			AcLongTrend[index] = AC[index] > 0;
			AcShortTrend[index] = AC[index] < 0;

			// Set the trigger values indicating the new position to be taken.
			SetBuySellTriggers(index);
		}

		#endregion
	}
}
