/*
 * Trades zero-line crossings of the Moving Slope Rate of Change indicator. OnInitialize creates
 * the indicator from the price and period parameters and builds a constant zero series. On each
 * bar, OnCalculate sets entry signals from crossings of that line, marks trend triggers for bars
 * above or below it, and then hands off to SetBuySellTriggers.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
	[TradingSystem("Moving Slope Rate of Change Cross System",
		"{2635B5A8-19E8-4B9A-87A9-859D9ECC93DC}",
		Format = "Moving Slope Rate of Change Cross System \r\nMSROC (%Prc%,%Periods%) = %MSROC%",
		IsOverlay = false,
		Description = "\r\n" +
			"Overview\r\n" +
			"\r\n" +
			"This trading system uses the Moving Slope Rate of Change (MSROC) indicator to generate signals for potential trading opportunities.\r\n" +
			"\r\n" +
			"The signals are generated using the following logic:\r\n" +
			"\r\n" +
			"Long Entry = MSROC crosses above zero\r\n" +
			"\r\n" +
			"Long Exit = MSROC crosses below zero\r\n" +
			"\r\n" +
			"Short Entry = MSROC crosses below zero\r\n" +
			"\r\n" +
			"Short Exit = MSROC crosses above zero\t\t\r\n" +
			"")]
	public class MovingSlopeRateOfChangeCrossSystem : ExtendedTradingSystem
	{
		/// <summary>
		/// Created in OnInitialize; MSROC reads through it, so reading MSROC before initialization
		/// throws a NullReferenceException.
		/// </summary>
		private MovingSlopeRateofChangeIndicator _indicator;

		[Parameter("MSROC Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType Prc { get; set; }

		[Parameter("MSROC Periods", ParameterType.Integer, DefaultValue = 25)]
		public int Periods { get; set; }

		[Output("MSROC",
			Style = LineStyle.Solid,
			Thickness = 2,
			Color = OutputColor.Violet
			)]
		public IIndicatorDataSeries MSROC
		{
			get
			{
				return this._indicator.Msroc;
			}
		}

		[Output("MSROC Mid Level",
			Style = LineStyle.Dash,
			Thickness = 1,
			Color = OutputColor.Black
			)]
		public IDataSeries MSROCMidLevel { get; private set; }

		[Trend(Symbol.ArrowUp, OutputColor.Blue)]
		[Trigger("MsRoc Long Trend")]
		public ITriggerDataSeries MsRocLongTrend { get; set; }

		[Trend(Symbol.ArrowDown, OutputColor.Red)]
		[Trigger("MsRoc Short Trend")]
		public ITriggerDataSeries MsRocShortTrend { get; set; }

		protected override void OnInitialize()
		{
			base.OnInitialize();
			this._indicator = this.CreateIndicator<MovingSlopeRateofChangeIndicator>(delegate(MovingSlopeRateofChangeIndicator i)
			{
				i.PriceType = this.Prc;
				i.Period = this.Periods;
			}
			);
			// A zero series rather than a literal lets Cross compare the indicator against a line
			// and lets the line be drawn as the dashed mid level.
			this.MSROCMidLevel = CreateConstantSeries(0.0);
		}
		protected override void OnCalculate(int index)
		{
			this.LongSignal[index] = All.Cross(this.MSROC, this.MSROCMidLevel, index);
			// The swapped argument order gives the opposite crossing, the short entry when MSROC
			// falls through zero according to the description.
			this.ShortSignal[index] = All.Cross(this.MSROCMidLevel, this.MSROC, index);
			// Both trend triggers are false on a bar where MSROC is exactly zero.
			this.MsRocLongTrend[index] = (this.MSROC[index] > this.MSROCMidLevel[index]);
			this.MsRocShortTrend[index] = (this.MSROC[index] < this.MSROCMidLevel[index]);
			// Runs last, after this bar's signal and trend values are written.
			this.SetBuySellTriggers(index);
		}
	}
}
