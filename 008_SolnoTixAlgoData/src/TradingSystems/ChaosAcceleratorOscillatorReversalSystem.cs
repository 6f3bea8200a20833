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
	/// The ChaosAcceleratorOscillatorReversalSystem class that represents the Chaos Accelerator Oscillator Reversal Trading Strategy.
	/// This class inherits from the ExtendedTradingSystem class.
	/// </summary>
	[TradingSystem("Chaos Accelerator Oscillator Reversal System",
		"{06A9C35C-7B28-4F60-9794-87B8309D4A05}",
		Format = "Chaos Accelerator Oscillator Reversal System\n" +
				 "Chaos AC Osc. (%PriceType%,%ShortMAPer%,%LongMAPer%,%SignalMaPer%) = %AC%",
		IsOverlay = false, Description = @"
Overview

This trading system uses the Chaos Accelerator Oscillator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Chaos Accelerator Oscillator turns upwards (i.e. the current Chaos AC value is greater than the previous Chaos AC value)

Long Exit = Chaos Accelerator Oscillator turns downwards (i.e. the current Chaos AC value is less than the previous Chaos AC value)

Short Entry = Chaos Accelerator Oscillator turns downwards (i.e. the current Chaos AC value is less than the previous Chaos AC value)

Short Exit = Chaos Accelerator Oscillator turns upwards (i.e. the current Chaos AC value is greater than the previous Chaos AC value)
		
")]
	[LevelLine(0, Style = LineStyle.Points, Color = OutputColor.Black)]
	public class ChaosAcceleratorOscillatorReversalSystem : ExtendedTradingSystem
	{
		#region Indicators

		/// <summary>
		/// Created once in OnInitialize; the AC output reads through it.
		/// </summary>
		private ChaosAcceleratorOscillatorIndicator _indicator;

		#endregion

		#region Parameters

		/// <summary>
		/// This parameter specifies the price data series to be used with the Chaos Accelerator Oscillator indicator (i.e. the _indicator's Chaos AO parent indicator). The default value is the median price data series.
		/// </summary>
		[Parameter("Chaos AO Osc. Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.MedianPrice)]
		public DataSeriesType PriceType { get; set; }

		/// <summary>
		/// This parameter specifies the number of periods required by the Chaos Accelerator Oscillator indicator's faster (default = 5) moving average indicator. The default value is 5.
		/// </summary>
		[Parameter("Chaos AO Osc. Fast MA Periods", ParameterType.Integer, DefaultValue = 5, MinValue = 1, IsReadOnly = true)]
		public int ShortMAPer { get; set; }

		/// <summary>
		/// This parameter specifies the number of periods required by the Chaos Accelerator Oscillator indicator's slower (default = 34) moving average indicator. The default value is 34.
		/// </summary>
		[Parameter("Chaos AO Osc. Slow MA Periods", ParameterType.Integer, DefaultValue = 34, MinValue = 1, IsReadOnly = true)]
		public int LongMAPer { get; set; }

		/// <summary>
		/// This parameter specifies the number of periods required by the Chaos Accelerator Oscillator indicator's signal line (default = 5) generator moving average indicator. The default value is 5.
		/// </summary>
		[Parameter("Chaos AO Osc. Signal MA Periods", ParameterType.Integer, DefaultValue = 5, MinValue = 1, IsReadOnly = true)]
		public int SignalMAPer { get; set; }

		/// <summary>
		/// This output contains the Chaos Accelerator Oscillator _indicator's line.
		/// </summary>
		[Output("AC", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Black)]
		public IIndicatorDataSeries AC
		{
			// Returns the indicator's series directly, so the reversal test reads the plotted
			// values.
			get { return _indicator.AC; }
		}

		/// <summary>
		/// This output represents the Chaos Acceleration Oscillator's _indicator line where it is greater than or equal to the previous value.
		/// </summary>
		[Output("AC-Green", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Orange)]
		public IIndicatorDataSeries ACGreen { get; set; }

		/// <summary>
		/// This output represents the Chaos Acceleration Oscillator's _indicator line where it is less than to the previous value.
		/// </summary>
		[Output("AC-Red", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Red)]
		public IIndicatorDataSeries ACRed { get; set; }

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

			// The periods are read-only parameters, so normally only the defaults reach the
			// indicator.
			_indicator = CreateIndicator<ChaosAcceleratorOscillatorIndicator>(e =>
			{
				e.PriceType = this.PriceType;
				e.ShortMAPer = this.ShortMAPer;
				e.LongMAPer = this.LongMAPer;
				e.SignalMAPer = this.SignalMAPer;
			});
		}

		#endregion

		#region Trading Logic

		/// <summary>
		/// Holds AC shifted by one bar so it can be passed to All.Cross as a second series; turning
		/// points then show as AC crossing its own lagged copy.
		/// </summary>
		public IIndicatorDataSeries PrevAC { get; set; }

		/// <summary>
		/// Overridden OnCalculate method sets the trading rules. This is where all your trading logic is contained.
		/// </summary>
		protected override void OnCalculate(int index)
		{
			// Stores the _indicator's value from one bar prior to the current bar.
			var prevAC = AC[index + 1];
			// This must be written before the Cross calls below, which read PrevAC at the current
			// index.
			PrevAC[index] = prevAC;

			// Plot bars in green when the current _indicator value is greater than the 
			// previous value, or red when the current _indicator value is less than the
			// previous value.
			ACGreen[index] = If(AC[index].GreaterOrEqual(prevAC), AC[index], double.NaN);
			// Equality goes to green, so a flat bar is never drawn red.
			ACRed[index] = If(AC[index].Less(prevAC), AC[index], double.NaN);

			// Trading rules
			LongSignal[index] = All.Cross(AC, PrevAC, index);
			// A long fires when AC moves from below its previous value to above it, and a short on
			// the reverse, so signals fire at turns in direction rather than on every rising or
			// falling bar.
			ShortSignal[index] = All.Cross(PrevAC, AC, index);

			// Set the trigger values indicating the new position to be taken.
			SetBuySellTriggers(index);
		}

		#endregion
	}
}
