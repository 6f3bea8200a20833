/*
 * Emits a long signal when TRIX crosses above its signal line and a short signal on the downward
 * crossing, then passes both to the inherited SetBuySellTriggers. One TRIX indicator supplies both
 * lines; it is configured in OnInitialize from the price source, the TRIX periods and the
 * signal-line periods. No state is kept between bars beyond that indicator.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Data.Indicators;
using IxneDor.Algo;
using SolnoTix.Algo.Interfaces;
using IxneDor.Algo.Interfaces;

namespace SolnoTix.Algo.Data.TradingSystems
{
    [TradingSystem("Triple Exponential Average (TRIX) Cross System",
        "{ECF1A270-0D29-4AE5-8C45-010457F08817}",
        Format = "Triple Exponential Average Cross System\nTRIX (%mapr%,%maper%) = %_TRIX%, TRIX Signal (%TRIXper%) = %TRIX_Signal%",
        IsOverlay = false,
        Description = @"
Overview

This trading system uses the Triple Exponential Average (TRIX) indicator to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = TRIX crosses above its Signal Line

Long Exit = TRIX crosses below its Signal Line

Short Entry = TRIX crosses below its Signal Line

Short Exit = TRIX crosses above its Signal Line
")]
    public class TripleExponentialAverageCrossSystem : ExtendedTradingSystem
	{
		/// <summary>
		/// Created in OnInitialize; _TRIX and TRIX_Signal read its series, so they are unusable
		/// before then.
		/// </summary>
		private TripleExponentialAverageIndicator _indicator;

		[Parameter("TRIX Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType mapr { get; set; }

		/// <summary>
		/// Defaults to 15 TRIX periods and 9 signal periods, each limited to 1 through 9999.
		/// </summary>
		[Parameter("TRIX Periods", DefaultValue = 15, MinValue = 1, MaxValue = 9999)]
		public int maper { get; set; }

		[Parameter("TRIX Signal Line Periods", DefaultValue = 9, MinValue = 1, MaxValue = 9999)]
		public int TRIXper { get; set; }


		[Output("TRIX", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
		public IIndicatorDataSeries _TRIX
		{
			get { return _indicator.Trix; }
		}

		[Output("TRIX Signal Line", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Red)]
		public IIndicatorDataSeries TRIX_Signal
		{
			get { return _indicator.TrixSignal; }
		}

		[Output("TRIX Zero Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Black)]
		public IDataSeries TRIX_ZeroLevel { get; private set; }

		protected override void OnInitialize()
		{
			base.OnInitialize();

			// Maps this class's parameter names onto the indicator's: maper to Maper, mapr to
			// Mapr, TRIXper to TrixPer.
			_indicator = CreateIndicator<TripleExponentialAverageIndicator>(i =>
			{
				i.Maper = maper;
				i.Mapr = mapr;
				i.TrixPer = TRIXper;
			});

			TRIX_ZeroLevel = CreateConstantSeries(0);
		}

		protected override void OnCalculate(int index)
		{
			// Argument order sets direction: TRIX first means TRIX crossing above the signal line,
			// and the reversed call gives the crossing below.
			LongSignal[index]   = All.Cross(_TRIX, TRIX_Signal, index);
			ShortSignal[index]  = All.Cross(TRIX_Signal, _TRIX, index);

			// Runs after both signals are written for this bar, so it sees the current values.
			SetBuySellTriggers(index);
		}
	}
}
