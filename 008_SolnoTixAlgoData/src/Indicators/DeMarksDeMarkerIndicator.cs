/*
 * Computes DeMarker I, an oscillator weighing upward moves of the high against downward moves of
 * the low. Each bar stores its high rise in highm and its low drop in lowm. The output is the
 * summed rises over Period bars as a share of the summed rises plus drops, times 100.
 */
using SolnoTix.Algo.Attributes;
using System.Linq;

namespace SolnoTix.Algo.Data.Indicators
{
	[Indicator("DeMark's DeMarker I", "{C9B4B8C1-50E5-4754-9D36-2002E00EFD34}",
		Format = "DeMark's DeMarker I (%Period%) = %DeMarker%",
		IsOverlay = false, Description = "\nDeMark's DeMarker I\n\nOverview\n\nThe TD DeMarker I is designed to overcome the common shortcomings of traditional overbought / oversold indicators. The DeMarker I helps identify potential price bottoms and tops by making price comparisons from one bar to the next and measuring the level of price demand. \n\nTD DeMarker I should be interpreted as other overbought / oversold indicators such as RSI with the levels of 30 and 70.\t\t\n")]
	[LevelLine(70, Style = Enums.LineStyle.Dash, Color = Enums.OutputColor.Red)]
	[LevelLine(30, Style = Enums.LineStyle.Dash, Color = Enums.OutputColor.Red)]
	public class DeMarksDeMarkerIndicator : Indicator
	{
		[Parameter("Period", DefaultValue = 13, MinValue = 1, MaxValue = 9999)]
		public int Period { get; set; }

		[Output("DeMarker I", Style = Enums.LineStyle.Solid, Thickness = 2, Color = Enums.OutputColor.Green)]
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries DeMarker { get; set; }

        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries highm { get; set; }

        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries lowm { get; set; }
		
		SolnoTix.Algo.Interfaces.IDataSeries _h;
		SolnoTix.Algo.Interfaces.IDataSeries _l;

		protected override void OnInitialize()
		{
			_h = CreateSeries(SolnoTix.Algo.DataSeriesType.High);
			_l = CreateSeries(SolnoTix.Algo.DataSeriesType.Low);
			
		}

		protected override void OnCalculate(int index)
		{
			double hPrevious = _h[index + 1];
			double hCurrent = _h[index];

			// This is the rise of the high over the bar at index + 1, or 0 if it did not rise;
			// lowm below mirrors it for a fall of the low. Both must be written before the sums on
			// the last line, which include index.
			highm[index] = hCurrent > hPrevious ? hCurrent - hPrevious : 0;

			double lPrevious = _l[index + 1];
			double lCurrent = _l[index];

			lowm[index] = lCurrent < lPrevious ? lPrevious - lCurrent : 0;

			// Example: rises summing to 3 and drops summing to 1 give 100 * 3 / 4 = 75. The value
			// stays within 0 to 100, and the denominator is 0 when no high rose and no low fell in
			// the window.
			DeMarker[index] = 100 * All.Sum(highm, index, Period, true) / (All.Sum(lowm, index, Period, true) + All.Sum(highm, index, Period, true));
		}
	}
}
