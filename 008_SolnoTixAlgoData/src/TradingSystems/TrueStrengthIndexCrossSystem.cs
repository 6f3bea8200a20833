/*
 * Signals longs when the True Strength Index crosses above its signal line and shorts when it
 * crosses below, leaving trigger placement to the inherited SetBuySellTriggers. All three
 * displayed series (TSI, signal line and histogram) are read directly from one
 * TrueStrengthIndexIndicator created in OnInitialize from the four parameters. Only TSI and the
 * signal line feed the signals.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Data.Indicators;
using IxneDor.Algo;
using SolnoTix.Algo.Interfaces;
using IxneDor.Algo.Interfaces;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("True Strength Index Cross System",
        "{A0FC4796-E81B-45BD-9521-C8B742F4A25B}",
        Format = "True Strength Index Cross System\nTSI (%Pr%,%R%,%Sm%) = %TSI%\nTSI Signal (%Sigp%) = %Sig%\nTSI Hist. = %Hist%",
        IsOverlay = false,
        Description = @"
Overview

This trading system uses the True Strength Index to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = TSI crosses above its Signal Line

Long Exit = TSI crosses below its Signal Line

Short Entry = TSI crosses below its Signal Line

Short Exit = TSI crosses above its Signal Line

")]
    public class TrueStrengthIndexCrossSystem : ExtendedTradingSystem
	{
		/// <summary>
		/// Assigned in OnInitialize; every output property reads through it.
		/// </summary>
		private TrueStrengthIndexIndicator _indicator;

		[Parameter("TSI Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType Pr { get; set; }

		/// <summary>
		/// The defaults are 20 smoothing periods, 13 double-smoothing periods and 7 signal periods,
		/// each limited to 1 through 9999.
		/// </summary>
		[Parameter("TSI Smoothing Periods", DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
		public int R { get; set; }

		[Parameter("TSI Double Smoothing Periods", DefaultValue = 13, MinValue = 1, MaxValue = 9999)]
		public int Sm { get; set; }

		[Parameter("TSI Signal Line Periods", DefaultValue = 7, MinValue = 1, MaxValue = 9999)]
		public int Sigp { get; set; }
		

		[Output("TSI", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
		public IIndicatorDataSeries TSI
		{
			get { return _indicator.Tsi; }
		}

		[Output("TSI Signal Line", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Red)]
		public IIndicatorDataSeries Sig
		{
			get { return _indicator.Sig; }
		}

		/// <summary>
		/// Shown only; OnCalculate does not read it.
		/// </summary>
		[Output("TSI Histogram", Style = LineStyle.Dot, Thickness = 1, Color = OutputColor.Cyan)]
		public IIndicatorDataSeries Hist
		{
			get { return _indicator.Hist; }
		}


		protected override void OnInitialize()
		{
			base.OnInitialize();

			// The parameters pass through under the same names, except that Pr becomes the
			// indicator's Price.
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
			// TSI first means TSI crossing above the signal line; the reversed call on the next
			// line gives the crossing below.
			LongSignal[index] = All.Cross(TSI, Sig, index);
			ShortSignal[index] = All.Cross(Sig, TSI, index);

			SetBuySellTriggers(index);
		}
	}
}
