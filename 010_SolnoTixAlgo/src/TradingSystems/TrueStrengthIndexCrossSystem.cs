/*
 * Builds a True Strength Index on the chosen price series, republishes its TSI, signal and
 * histogram series as outputs, and marks long and short signals on the bars where TSI and its
 * signal line cross. OnInitialize must run first, because it creates the indicator that every
 * output property reads through. OnCalculate then reads those outputs at each index and hands the
 * resulting signals to SetBuySellTriggers.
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
		"True Strength Index Cross System",
		"{A0FC4796-E81B-45BD-9521-C8B742F4A25B}",
		Format = @"True Strength Index Cross System
TSI (%Pr%,%R%,%Sm%) = %TSI%
TSI Signal (%Sigp%) = %Sig%
TSI Hist. = %Hist%",
		IsOverlay = false,
		Description = @"
Overview

This trading system uses the True Strength Index to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = TSI crosses above its Signal Line

Long Exit = TSI crosses below its Signal Line

Short Entry = TSI crosses below its Signal Line

Short Exit = TSI crosses above its Signal Line

"
	)]
	public class TrueStrengthIndexCrossSystem : ExtendedTradingSystem
	{
		/// <summary>
		/// Assigned once in OnInitialize. The TSI, Sig and Hist getters dereference it, so they are
		/// only usable after initialization.
		/// </summary>
		private TrueStrengthIndexIndicator _indicator;

		#region Parameters

		/// <summary>
		/// The %Pr%, %R%, %Sm% and %Sigp% tokens in the Format string match these property names,
		/// so keep them in step when renaming.
		/// </summary>
		[Parameter("TSI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType Pr { get; set; }
		[Parameter("TSI Smoothing Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
		public int R { get; set; }
		[Parameter("TSI Double Smoothing Periods", ParameterType.Integer, DefaultValue = 13, MinValue = 1, MaxValue = 9999)]
		public int Sm { get; set; }
		[Parameter("TSI Signal Line Periods", ParameterType.Integer, DefaultValue = 7, MinValue = 1, MaxValue = 9999)]
		public int Sigp { get; set; }

		#endregion

		#region Outputs

		[Output("TSI", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
		public IIndicatorDataSeries TSI { get { return _indicator.Tsi; } }
		[Output("TSI Signal Line", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
		public IIndicatorDataSeries Sig { get { return _indicator.Sig; } }
		[Output("TSI Histogram", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Aqua)]
		public IIndicatorDataSeries Hist { get { return _indicator.Hist; } }

		#endregion

		protected override void OnInitialize()
		{
			base.OnInitialize();

			_indicator = CreateIndicator<TrueStrengthIndexIndicator>(i =>
				{
					i.Price = Pr;
					i.R = R;
					i.Sm = Sm;
					i.Sigp = Sigp;
				});
		}

		protected override void OnCalculate(int index)
		{
			LongSignal[index] = All.Cross(TSI, Sig, index);
			// The short test passes the same two series in swapped order, which turns the
			// TSI-above-signal cross into the TSI-below-signal cross named in the description.
			ShortSignal[index] = All.Cross(Sig, TSI, index);
			SetBuySellTriggers(index);
		}
	}
}
