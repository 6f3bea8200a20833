/*
 * Builds a zero-line system on the Disparity Index. OnInitialize creates the indicator from the
 * price, period and moving-average inputs and builds a constant zero series. OnCalculate compares
 * the index with that zero series at each bar to set long and short signals and two trend flags.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Indicators;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.TradingSystems
{
	[TradingSystem("Disparity Index Cross System", "{3DC885B6-FD89-47A8-9F9D-2D0CAB928A69}",
		Format="Disparity Index Cross System\r\nDI (%PriceType%,%Period%,%matype%) = %DisparityIndex%", 
		IsOverlay=false, Description=@"
Overview

This trading system uses the Disparity Index to generate signals for potential trading opportunities.

The signals are generated using the following logic:

Long Entry = Disparity Index crosses above zero

Long Exit = Disparity Index crosses below zero

Short Entry = Disparity Index crosses below zero

Short Exit = Disparity Index crosses above zero

")]
	public class DisparityIndexCrossSystem : ExtendedTradingSystem
	{
		#region Indicator Variable

		private DisparityIndexIndicator _indicator;

		#endregion Indicator Variable

		#region Inputs

		[Parameter("Disparity Index Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType PriceType { get; set; }

		[Parameter("Disparity Index Periods", ParameterType.Integer, DefaultValue = 13, MinValue = 1)]
		public int Period { get; set; }

		[Parameter("Disparity Index MA Type", ParameterType.Enumeration, DefaultValue = MovingAverageType.Exponential)]
		public MovingAverageType MAType { get; set; }

		#endregion Inputs

		#region Outputs

		[Output("Index", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Aqua)]
		public IIndicatorDataSeries DisparityIndex { get { return _indicator.DisparityIndex; } }

		[Output("Disparity Index Zero Level", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Black)]
		public IDataSeries DiZero { get; private set; }

		[Trend(Symbol.ArrowUp, OutputColor.Blue)]
		[Trigger("Disparity Index Long Trend")]
		public ITriggerDataSeries DiLongTrend { get; set; }

		[Trend(Symbol.ArrowDown, OutputColor.Red)]
		[Trigger("Disparity Index Short Trend")]
		public ITriggerDataSeries DiShortTrend { get; set; }

		#endregion Outputs

		protected override void OnInitialize()
		{
            base.OnInitialize();

			// Only the three inputs are passed on; the indicator is built once and read through
			// the DisparityIndex property afterwards.
			_indicator = CreateIndicator<DisparityIndexIndicator>(i =>
			{
				i.Period = Period;
				i.PriceType = PriceType;
				i.MAType = MAType;
			});

			// Cross compares two series, not a series and a number, so the zero level is built as
			// a constant series; the same series is also plotted as the dashed zero line.
			DiZero = CreateConstantSeries(0);
		}

		protected override void OnCalculate(int index)
		{
			// Putting the index first tests the long direction; the next line swaps the two
			// arguments to test the short direction.
			LongSignal[index] = All.Cross(DisparityIndex, DiZero, index);

			ShortSignal[index] = All.Cross(DiZero, DisparityIndex, index);

			// Strict comparisons: a value of exactly 0 sets neither trend flag.
			DiLongTrend[index] = (DisparityIndex[index] > DiZero[index]);
			
			DiShortTrend[index] = (DisparityIndex[index] < DiZero[index]);

			// Called only after both signals for this index are set.
			SetBuySellTriggers(index);
		}
	}
}
