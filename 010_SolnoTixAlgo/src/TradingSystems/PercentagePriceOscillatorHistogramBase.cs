/*
 * Adds charted outputs to the PPO base. The PPO line, its signal line and its histogram are read
 * straight from the base's indicator, and a constant zero line is created at initialization; all
 * four share one output group.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
	public class PercentagePriceOscillatorHistogramBase : PercentagePriceOscillatorBase
	{
		/// <summary>
		/// SDS selects the signal method, with AlertForAll as the default.
		/// </summary>
		[Parameter("Method for Generating Signals", ParameterType.Enumeration, Order = 19, DefaultValue = SignalMethod.AlertForAll)]
		public SignalMethod SDS { get; set; }

		[Output("PPO",
			Style = LineStyle.Solid,
			Thickness = 1,
			Color = OutputColor.DarkBlue,
			GroupName = "Fr1")]
		public IIndicatorDataSeries PPO
		{
			get
			{
				return this.Indicator.Ppo;
			}
		}

		[Output("PPO (Signal Line)",
			Style = LineStyle.Solid,
			Thickness = 1,
			Color = OutputColor.DarkRed,
			GroupName = "Fr1")]
		public IIndicatorDataSeries PPO_Signal
		{
			get
			{
				return this.Indicator.PpoSignal;
			}
		}

		[Output("PPO (Histogram)",
			Style = LineStyle.Histogram,
			Thickness = 1,
			Color = OutputColor.Aqua,
			GroupName = "Fr1")]
		public virtual IIndicatorDataSeries PPO_Histogram
		{
			get
			{
				return this.Indicator.PpoHistogram;
			}
		}

		[Output("PPO (Zero Line)",
			Style = LineStyle.Dash,
			Thickness = 1,
			Color = OutputColor.Black,
			GroupName = "Fr1")]
		public IDataSeries PPO_ZeroLine { get; private set; }

		/// <summary>
		/// LongSetup and ShortSetup are not written here; setting them is left to subclasses.
		/// </summary>
		public ITriggerDataSeries LongSetup { get; set; }

		public ITriggerDataSeries ShortSetup { get; set; }

		protected override void OnInitialize()
		{
			base.OnInitialize();
			// Created after base.OnInitialize, so the indicator already exists; the zero line is a
			// series so it can be drawn and compared like the other outputs.
			this.PPO_ZeroLine = CreateConstantSeries(0.0);
		}
	}
}
