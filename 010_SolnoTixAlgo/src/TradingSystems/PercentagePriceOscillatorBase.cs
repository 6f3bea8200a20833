/*
 * Base for PPO-driven systems: it builds one Percentage Price Oscillator indicator from eight
 * parameters and exposes it to subclasses through Indicator. The fast, slow and signal settings
 * are copied into the indicator once, inside OnInitialize. No signal logic lives here.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;

namespace SolnoTix.Algo.TradingSystems
{
	public class PercentagePriceOscillatorBase : ExtendedTradingSystem
	{
		/// <summary>
		/// Null until OnInitialize runs, so a subclass must call base.OnInitialize before reading
		/// it, as the histogram base does.
		/// </summary>
		protected PercentagePriceOscillatorIndicator Indicator { get; private set; }

		[Parameter("PPO Fast MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType FmaPrice { get; set; }

		/// <summary>
		/// Defaults give a 9-period fast average and a 26-period slow average, both exponential,
		/// with a 9-period exponential signal line; each period is limited to 1 through 9999.
		/// </summary>
		[Parameter("PPO Fast MA Periods", ParameterType.Integer, DefaultValue = 9, MinValue = 1, MaxValue = 9999)]
		public int FmaPeriods { get; set; }

		[Parameter("PPO Fast MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
		public MovingAverageType FmaType { get; set; }

		[Parameter("PPO Slow MA Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType SmaPrice { get; set; }

		[Parameter("PPO Slow MA Periods", ParameterType.Integer, DefaultValue = 26, MinValue = 1, MaxValue = 9999)]
		public int SmaPeriods { get; set; }

		[Parameter("PPO Slow MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
		public MovingAverageType SmaType { get; set; }

		[Parameter("PPO Signal MA Periods", ParameterType.Integer, DefaultValue = 9, MinValue = 1, MaxValue = 9999)]
		public int SigMaPeriods { get; set; }

		[Parameter("PPO Signal MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
		public MovingAverageType SigMaType { get; set; }

		protected override void OnInitialize()
		{
			base.OnInitialize();
			// Parameters are read at this moment, so values changed after initialization do not
			// reach the indicator unless OnInitialize runs again.
			Indicator = CreateIndicator<PercentagePriceOscillatorIndicator>(delegate(PercentagePriceOscillatorIndicator i)
			{
				i.FmaPrice = FmaPrice;
				i.FmaType = FmaType;
				i.FmaPeriods = FmaPeriods;
				i.SmaPrice = SmaPrice;
				i.SmaType = SmaType;
				i.SmaPeriods = SmaPeriods;
				i.SigMaPeriods = SigMaPeriods;
				i.SigMaType = SigMaType;
			}
			);
		}
	}
}
