/*
 * Computes Ehlers' Relative Vigor Index from the open, high, low and close series created in
 * OnInitialize. Each bar fills a chain of intermediate series in order. First come close minus
 * open and high minus low, then a 1-2-2-1 weighted average of each over four bars, then the ratio
 * of their Period-bar sums as RVI. A signal line applies the same 1-2-2-1 weighting to RVI itself,
 * using the doubled copy Rvi2 for the middle two terms. Later steps read earlier bars of these
 * series, so every step must be stored at the current index before the next one reads it.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Indicators
{

	[Indicator("Ehlers Relative Vigor Index", "{a3e7c8f5-09d8-480a-956f-ca529be90fc7}", Format = "Ehlers Relative Vigor Index (%Period%)\nRVI = %Rvi%, Signal = %RviSignalLine%", IsOverlay = false,
		Description = @"
Ehlers Relative Vigor Index

Overview

The Relative Vigor Index (RVI) was described in the January 2002 edition of Technical Analysis of Stocks and Commodities magazine in an article titled, Something Old, Something New - Relative Vigor Index (RVI) by John Ehlers.

The RVI merges the older concepts of technical analysis with modern digital signal processing theory and filters to create a practical and useful indicator. 

The basic principle behind the RVI is simple - prices tend to close higher than they open in up-trending markets and close lower than they open in down-trending markets. The energy (vigor) of the move is thereby established by where the prices end up at the close.

The RVI is essentially based on the measure of the average difference between the close and open, normalized to the average daily trading range. 

The end result is a responsive oscillator with crisp turning points that is basically in phase with the cyclic component of market prices.

Interpretation

The Relative Vigor Index is a unique indicator. The basic method of interpreting the RVI is to use the crossovers of the RVI and the RVI Signal Line. A buy signal occurs when the RVI crosses above the RVI Signal Line and a sell signal occurs when the RVI crosses below the RVI Signal Line.

Implementation

The Periods input has been parameterized to allow the user full customization of this indicator.
    ")]
	public class EhlersRelativeVigorIndexIndicator : Indicator
	{
		#region Indicator Parameters

		// Number of bars summed for both the numerator and the denominator of RVI; MaxValue caps
		// it at 9999 and no minimum is declared.
		[Parameter("Periods", ParameterType.Integer, DefaultValue = 10, MaxValue = 9999)]
		public int Period { get; set; }

		#endregion

		#region Indicator Outputs

		[Output("(RVI)", Thickness = 1, Color = OutputColor.Blue, Style = LineStyle.Histogram)]
		public IIndicatorDataSeries Rvi { get; set; }

		[Output("(RVI Signal Line)", Thickness = 1, Color = OutputColor.Red, Style = LineStyle.Histogram)]
		public IIndicatorDataSeries RviSignalLine { get; set; }

		#endregion

		#region Indicator Members

		private IDataSeries _c;
		private IDataSeries _o;
		private IDataSeries _h;
		private IDataSeries _l;

		// Intermediate per-bar results; later steps look back up to three bars into them, so each
		// must be written before it is read.
		public IIndicatorDataSeries DiffCO { get; set; }
		public IIndicatorDataSeries DiffHL { get; set; }
		public IIndicatorDataSeries Value1 { get; set; }
		public IIndicatorDataSeries Value2 { get; set; }
		public IIndicatorDataSeries Rvi2 { get; set; }

		#endregion
		
		protected override void OnInitialize()
		{
			// create data series
			_c = CreateSeries(DataSeriesType.Close);
			_o = CreateSeries(DataSeriesType.Open);
			_h = CreateSeries(DataSeriesType.High);
			_l = CreateSeries(DataSeriesType.Low);
		}
		
		// -----------------------------------------------------
		// John Ehlers’ Relative Vigor Index
		// -----------------------------------------------------
		// x1=(Close-Open)    = DiffCO
		// x2=(High-Low)      = DiffHL
		// y1=(x1+2*x1[1]+2*x1[2]+x1[3])/6  = Value1
		// y2=(x2+2*x2[1]+2*x2[2]+x2[3])/6  = Value2
		// rvi=sum(y1,n)/sum(y2,n)          = RVI
		// ----------------------------------------------------- 
		protected override void OnCalculate(int index)
		{
			// Ehlers x1 output
			DiffCO[index] = _c[index] - _o[index];

			// Ehlers x2 output
			DiffHL[index] = _h[index] - _l[index];

			// Ehlers y1 output
			Value1[index] = (DiffCO[index] + 2 * AnalysisTools.Ref(DiffCO, index, -1) + 2 * AnalysisTools.Ref(DiffCO, index, -2) + AnalysisTools.Ref(DiffCO, index, -3)) / 6;

			// Ehlers y2 output
			Value2[index] = (DiffHL[index] + 2 * AnalysisTools.Ref(DiffHL, index, -1) + 2 * AnalysisTools.Ref(DiffHL, index, -2) + AnalysisTools.Ref(DiffHL, index, -3)) / 6;

			// divide-by-zero guard for Ehlers' RVI output
			var temp1 = All.Sum(Value2, index, Period, true);
			// A zero sum of high-low ranges over Period bars, for example from bars whose high
			// equals their low, is replaced by 0.0001 so the division below stays finite; RVI then
			// equals the Value1 sum times 10000.
			var temp2 = temp1.Equal(0) == 1 ? 0.0001 : temp1;

			// Ehlers' RVI output
			Rvi[index] = All.Sum(Value1, index, Period, true) / temp2;

			// Doubling RVI lets the signal line reuse it for the 2-weighted middle terms: with RVI
			// at 0.3 now and 0.2, 0.1 and 0.0 on the three bars before, the signal is (0.3 + 0.4 +
			// 0.2 + 0.0) / 6 = 0.15.
			Rvi2[index] = Rvi[index] * 2;

			// Ehlers' RVI Signal Line output
			RviSignalLine[index] = (Rvi[index] + All.Ref(Rvi2, index, -1) + All.Ref(Rvi2, index, -2) + All.Ref(Rvi, index, -3)) / 6;
		}
	}
	
}
