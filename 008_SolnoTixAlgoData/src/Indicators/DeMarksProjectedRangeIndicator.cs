/*
 * Projects the next bar's high and low from the current bar alone. OnCalculate builds one of three
 * weighted sums of high, low and close, chosen by whether the bar closed below, above or at its
 * open. It halves that sum, then subtracts the low to get PH and the high to get PL.
 */
using SolnoTix.Algo.Attributes;
using System;

namespace SolnoTix.Algo.Data.Indicators
{
	[Indicator("DeMark's Projected Range", "{DB060FA8-7690-4AAE-BCCC-EC7191DFEA2B}",
		Format = "DeMark's Projected Range\nProjected High = %PH%\nProjected Low = %PL%",
		IsOverlay = true, Description = "\nDeMark's Projected Range\n\nOverview\n\nThe TD Projected Range indicator, developed by Tom Demark, attempts to identify benchmark expectations for the next bar's potential high and low prices. The range projection is based on the relationship of the open to close prices of the most recent period. \n\nInterpretation\n\nIf the next bar opens within the projected range, you may anticipate that prices should remain within that range. If the next bar opens above the projected high you may anticipate that the market will continue in an uptrend; if the bar opens below the projected low you may anticipate that the market will continue in a downtrend.\n")]
	public class DeMarksProjectedRangeIndicator : Indicator
	{
		[Output("Projected High", Style = Enums.LineStyle.Solid, Thickness = 2, Color = Enums.OutputColor.Green)]
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries PH { get; set; }

		[Output("Projected Low", Style = Enums.LineStyle.DashDotDot, Thickness = 2, Color = Enums.OutputColor.Red)]
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries PL { get; set; }
		
		private SolnoTix.Algo.Interfaces.IDataSeries _h;
		private SolnoTix.Algo.Interfaces.IDataSeries _l;
		private SolnoTix.Algo.Interfaces.IDataSeries _c;
		private SolnoTix.Algo.Interfaces.IDataSeries _o;

		protected override void OnInitialize()
		{
			_h = CreateSeries(SolnoTix.Algo.DataSeriesType.High);
			_l = CreateSeries(SolnoTix.Algo.DataSeriesType.Low);
			_c = CreateSeries(SolnoTix.Algo.DataSeriesType.Close);
			_o = CreateSeries(SolnoTix.Algo.DataSeriesType.Open);
		}

		protected override void OnCalculate(int index)
		{
			double hCurrent = _h[index];
			double cCurrent = _c[index];
			double lCurrent = _l[index];
			double oCurrent = _o[index];

			// A down bar weights the low twice, an up bar the high and an unchanged bar the close.
			// The l* values below use the same halved sums minus the high instead of the low.
			var hIfDown = ((hCurrent + cCurrent + 2 * lCurrent) / 2) - lCurrent;
			var hIfUp = ((2 * hCurrent + lCurrent + cCurrent) / 2) - lCurrent;
			var hIfStill = ((hCurrent + lCurrent + 2 * cCurrent) / 2) - lCurrent;

			var lIfDown = ((hCurrent + cCurrent + 2 * lCurrent) / 2) - hCurrent;
			var lIfUp = ((2 * hCurrent + lCurrent + cCurrent) / 2) - hCurrent;
			var lIfStill = ((hCurrent + lCurrent + 2 * cCurrent) / 2) - hCurrent;

			// Example for a down bar with high 10, low 8, close 9 and open 9.5: the sum 10 + 9 +
			// 16 = 35 halves to 17.5, so PH = 9.5 and PL = 7.5. The final fallback, the open, is
			// taken only when none of the three comparisons holds, which for doubles happens when
			// close or open is NaN.
			PH[index] = If(cCurrent < oCurrent, hIfDown, If(cCurrent > oCurrent, hIfUp, If(cCurrent == oCurrent, hIfStill, oCurrent)));
			PL[index] = If(cCurrent < oCurrent, lIfDown, If(cCurrent > oCurrent, lIfUp, If(cCurrent == oCurrent, lIfStill, oCurrent)));
		}
	}
}
