/*
 * Shared base for the Ultimate Oscillator systems: it creates the oscillator from STPeriods and
 * exposes it as an output, but leaves the overbought, mid and oversold level series unset. Each
 * subclass fills all three in its own OnInitialize after calling base.OnInitialize, which has to
 * come first so the indicator exists.
 */
namespace SolnoTix.Algo.TradingSystems
{
	using SolnoTix.Algo.Attributes;
	using SolnoTix.Algo.Enums;
	using SolnoTix.Algo.Interfaces;
	using SolnoTix.Algo.Indicators;

	public class UltimateOscillatorCrossSystemBase : ExtendedTradingSystem
	{
		private UltimateOscillatorIndicator _indicator;

		#region Parameters

		[Parameter("Ultimate Osc. Periods", ParameterType.Integer, DefaultValue = 7, MinValue = 1, MaxValue = 9999)]
		public int STPeriods { get; set; }

		#endregion

		#region Outputs

		[Output("Ultimate Osc. ", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.DarkBlue)]
		public IIndicatorDataSeries UltimateOscillator { get { return _indicator.UltimateOscillator; } }
		/// <summary>
		/// Protected setters let subclasses choose fixed or user-set levels, and the base never
		/// assigns them.
		/// </summary>
		[Output("Ultimate Osc. OB Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
		public IDataSeries UOOBLevel { get; protected set; }
		[Output("Ultimate Osc. Mid Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Grey)]
		public IDataSeries UOMidLevel { get; protected set; }
		[Output("Ultimate Osc. OS Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
		public IDataSeries UOOSLevel { get; protected set; }

		#endregion

		protected override void OnInitialize()
		{
			base.OnInitialize();

			_indicator = CreateIndicator<UltimateOscillatorIndicator>(i =>
				{
					i.StPeriods = STPeriods;
				});
		}
	}
}
