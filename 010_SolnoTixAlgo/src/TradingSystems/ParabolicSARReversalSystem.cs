/*
 * Trades crossings between the close and the Parabolic SAR. OnInitialize builds a close series and
 * a Parabolic SAR indicator configured from the step and maximum parameters. On each bar,
 * OnCalculate sets entry signals from crossings in either direction, sets trend triggers from the
 * side of the SAR the close is on, and then calls SetBuySellTriggers.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
	[TradingSystem("Parabolic SAR Reversal System",
		"{690DF94F-121F-4591-9427-B4B220ED3587}",
		Format = "Parabolic SAR Reversal System\r\nPSAR (%Step%,%Maximum%) = %SR%",
		IsOverlay = true,
		Description = "\r\n" +
			"Overview\r\n" +
			"\r\n" +
			"This trading system uses the Parabolic SAR to generate signals for potential trading opportunities.\r\n" +
			"\r\n" +
			"The signals are generated using the following logic:\r\n" +
			"\r\n" +
			"Long Entry = Close price crosses above the Parabolic SAR\r\n" +
			"\r\n" +
			"Long Exit = Close price crosses below the Parabolic SAR\r\n" +
			"\r\n" +
			"Short Entry = Close price crosses below the Parabolic SAR\r\n" +
			"\r\n" +
			"Short Exit = Close price crosses above the Parabolic SAR\r\n" +
			"\r\n")]
	public class ParabolicSARReversalSystem : ExtendedTradingSystem
	{
		private IDataSeries _c;

		/// <summary>
		/// Created in OnInitialize; SR forwards to its SR series, so SR cannot be read before
		/// initialization.
		/// </summary>
		private ParabolicSARIndicator _indicator;

		/// <summary>
		/// Step and Maximum are copied into the indicator once, in OnInitialize; the attribute
		/// ranges limit the step to 0.001 through 0.1 and the maximum to 0.01 through 1.0.
		/// </summary>
		[Parameter("Parabolic SAR Step", ParameterType.Double, DefaultValue = 0.02, MinValue = 0.001, MaxValue = 0.1)]
		public double Step { get; set; }

		[Parameter("Parabolic SAR Maximum", ParameterType.Double, DefaultValue = 0.2, MinValue = 0.01, MaxValue = 1.0)]
		public double Maximum { get; set; }

		[Output("Parabolic SAR",
			Style = LineStyle.Points,
			Thickness = 2,
			Color = OutputColor.DarkBlue
			)]
		public IIndicatorDataSeries SR
		{
			get
			{
				return this._indicator.SR;
			}
		}

		[Trend(Symbol.ArrowUp, OutputColor.Blue)]
		[Trigger("PSAR Long Trend")]
		public ITriggerDataSeries PsarLongTrend { get; set; }

		[Trend(Symbol.ArrowDown, OutputColor.Red)]
		[Trigger("PSAR Short Trend")]
		public ITriggerDataSeries PsarShortTrend { get; set; }

		protected override void OnInitialize()
		{
			base.OnInitialize();
			this._c = CreateSeries(DataSeriesType.Close);
			this._indicator = this.CreateIndicator<ParabolicSARIndicator>(delegate(ParabolicSARIndicator i)
			{
				i.Maximum = this.Maximum;
				i.Step = this.Step;
			}
			);
		}
		protected override void OnCalculate(int index)
		{
			// A close crossing SR gives the long entry and the swapped order gives the short
			// entry, matching the description's entries for the close rising above or falling
			// below the SAR.
			this.LongSignal[index] = All.Cross(this._c, this.SR, index);
			this.ShortSignal[index] = All.Cross(this.SR, this._c, index);
			// Strict comparisons leave both trends false when the close equals the SAR.
			this.PsarLongTrend[index] = (this._c[index] > this.SR[index]);
			this.PsarShortTrend[index] = (this._c[index] < this.SR[index]);
			this.SetBuySellTriggers(index);
		}
	}
}
