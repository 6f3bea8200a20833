/*
 * Plots three lines per bar, each taken from All.VIDYA with the same fixed scale. The top line
 * reads the high series and the bottom line reads the low series, both with the full Period. The
 * median line reads the close series with half the Period. The three source series are created
 * once in OnInitialize and read on every OnCalculate call.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
	[Indicator("High Low Bands", "{4B029ECA-E98E-4C8D-9FF4-A19F0EABBCB0}",
		Format = "High Low Bands = %HighLowBandsMedian% High Low Bands Top = %HighLowBandsTop% High Low Bands Bottom = %HighLowBandsBottom%",
		IsOverlay = false,
		Description = "High Low Bands consist of triangular moving averages calculated from the underling price, shifted up and down by a fixed percentage, and include a median value.")]
	public class HighLowBandsIndicator : Indicator
	{
		/// <summary>
		/// Fixed scale argument shared by all three VIDYA calls; it is not exposed as a parameter.
		/// </summary>
		private const double DefaultScale = 0.8;
		[Output("High Low Bands Top", Style = LineStyle.Solid, Color = OutputColor.Blue)]
		public IIndicatorDataSeries HighLowBandsTop { get; set; }

		[Output("High Low Bands Median", Style = LineStyle.Solid, Color = OutputColor.Pink)]
		public IIndicatorDataSeries HighLowBandsMedian { get; set; }

		[Output("High Low Bands Bottom", Style = LineStyle.Solid, Color = OutputColor.DarkBlue)]
		public IIndicatorDataSeries HighLowBandsBottom { get; set; }

		[Parameter("Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 9999)]
		public int Period { get; set; }

		private IDataSeries _highSeries;
		private IDataSeries _closeSeries;
		private IDataSeries _lowSeries;

		protected override void OnInitialize()
		{
			_highSeries = CreateSeries(DataSeriesType.High);
			_closeSeries = CreateSeries(DataSeriesType.Close);
			_lowSeries = CreateSeries(DataSeriesType.Low);
			base.OnInitialize();
		}

		protected override void OnCalculate(int index)
		{
			HighLowBandsTop[index] = All.VIDYA(index, _highSeries, DefaultScale, Period);
			// Integer division: a Period of 14 or 15 gives 7, and the minimum Period of 1 gives 0.
			HighLowBandsMedian[index] = All.VIDYA(index, _closeSeries, DefaultScale, Period/2);
			HighLowBandsBottom[index] = All.VIDYA(index, _lowSeries, DefaultScale, Period);
		}
	}
}
