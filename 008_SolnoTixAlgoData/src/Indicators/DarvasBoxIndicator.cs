/*
 * Draws a Darvas box overlay in which each bar either starts a new box or carries the previous one
 * forward. OnInitialize wraps the high and low series, and OnCalculate reads larger indexes as
 * older bars. It tests whether the high at index + 3 reached the All.HHV value of the Period highs
 * before it and stayed above the three highs after it. If so, the top is that high and the bottom
 * is the All.LLV value of 4 lows from index; otherwise both lines repeat their values at index +
 * 1.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.Indicators
{
	[Indicator("Darvas Box", "{A5B1844D-60C3-4BDB-9449-914160C149D8}", Format = "Darvas Box (%Period%)\nBox Top = %TopBox%\nBox Bottom = %BottomBox%",
		IsOverlay = true, Description = "Darvas Box\n\nOverview\n\nThe Darvas Box Theory was created by Nicolas Darvas and described in his first book, \"How I Made $2,000,000 In the Stock Market\" (1986, Lyle Stuart Kensington Publishing, New York).\n\nThe \"Darvas Box\" is a very simplistic basic element of Darvas's trading methodology. Coupling this indicator with his strict discipline, uncanny market insights, and risk management, Darvas amassed a fortune of over $2.2 million dollars starting with an account of only $10,000. This was in 1959 and would be equivalent to over $20 million dollars today.\n\nInterpretation\n\nOne method of using the Darvas Box to signal trades is based on a simple breakout strategy of the Darvas Box lines. If price breaks the top box, trade long; if price breaks below the bottom box, trade short.\n")]
	public class DarvasBoxIndicator : Indicator
	{
		[Parameter("Period", DefaultValue = 100, MinValue = 1, MaxValue = 9999)]
		public int Period { get; set; }

        [Output("(Top)", Style = Enums.LineStyle.Solid, Thickness = 2, Color = Enums.OutputColor.Blue)]
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries TopBox { get; set; }

        [Output("(Bottom)", Style = Enums.LineStyle.Solid, Thickness = 2, Color = Enums.OutputColor.Red)]
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries BottomBox { get; set; }

        private SolnoTix.Algo.Interfaces.IDataSeries _h;
		private SolnoTix.Algo.Interfaces.IDataSeries _lSeries;

		protected override void OnInitialize()
		{
			_h = CreateSeries(SolnoTix.Algo.DataSeriesType.High);
			_lSeries = CreateSeries(SolnoTix.Algo.DataSeriesType.Low);
		}

		protected override void OnCalculate(int index)
		{
			// Four comparisons are joined by AND. Example: highs 45, 47 and 49 at index through
			// index + 2, 50 at index + 3, and 48 from All.HHV starting at index + 4 give true, so
			// the top becomes 50.
			bool standard = LogicalExtension.ToBool(
				LogicalExtension.AND(
					LogicalExtension.AND(
						LogicalExtension.AND(
							LogicalExtension.GreaterOrEqual(_h[index + 3], All.HHV(_h, index + 4, Period)),
							LogicalExtension.Less(_h[index + 2], _h[index + 3])),
						LogicalExtension.Less(_h[index + 1], _h[index + 3])),
					LogicalExtension.Less(_h[index], _h[index + 3])));
			// With no new box the value at index + 1 is reused, and a NaN there becomes 0 through
			// the fallback passed to All.IsNaN.
			double top = standard ? _h[index + 3] : All.IsNaN(TopBox[index + 1], 0);
			double bottom = standard ? All.LLV(_lSeries, index, 4) : All.IsNaN(BottomBox[index + 1], 0);
			// 0 marks "no box" and is written as NaN, so a box level of exactly 0 is also shown as
			// empty.
			this.TopBox[index] = (top != 0) ? top : double.NaN;
			this.BottomBox[index] = (bottom != 0) ? bottom : double.NaN;
		}
	}
}
