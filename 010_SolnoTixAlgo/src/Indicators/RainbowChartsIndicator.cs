/*
 * Builds ten stacked moving averages on the chosen price. MA averages the price over Period bars
 * with MAType. R1 through R9 each average the line before them over RecPeriods bars with
 * RecMAType. Each call to OnCalculate fills all ten lines at one index, from the least smoothed to
 * the smoothest, so every line reads the value just written above it at that same index. Only MA
 * and R9 appear in the Format string; the other eight are drawn as outputs only.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
	/// <summary>
	/// Rainbow Charts
	/// </summary>
	[Indicator("Rainbow Charts", "{E57E1D0A-52B1-427D-A7AA-CB21A4C56ED3}", Format = "Rainbow Charts (%PriceType%,%Period%,%MAType%,%RecPeriods%,%RecMAType%)\nLeast Smooth MA = %MA%, Smoothest MA = %R9%",
	IsOverlay = true, Description = @"
Rainbow Charts

Overview

The Rainbow Charts and Rainbow Oscillator indicators were created by Mel Widner, Ph.D. and originally introduced in the July 1997 issue of Stocks and Commodities magazine. 

The Rainbow Charts indicator is trend-following indicator. The basis of the Rainbow Charts indicator is a 2-period simple moving average. Recursive smoothing is then applied to the original moving average thereby creating 9 additional moving averages; each new moving average is based on the previous moving average. Through this use of recursive smoothing a full spectrum of trends is created that, when plotted using continuous colors, have the appearance of a rainbow. 

The Rainbow Oscillator is also a trend-following indicator that is based on the same calculations used to create the Rainbow Charts. The Rainbow Oscillator is derived from a consensus of the Rainbow Charts trends. It defines the highest high and lowest low of those moving averages to create an oscillator and bandwidth lines based on those calculations.

Interpretation

One simple interpretation of the Rainbow Charts indicator is: 

When the market is rising and the trend is up, the least smoothed line is at the top of the Rainbow (the red line) and the most smoothed line is at the bottom of the Rainbow (the violet line). When the market is declining and the trend is down the order of the Rainbow is reversed; the most smoothed line is at the bottom and the least smoothed line is at the top.

As the underlying market price moves up or down, the moving averages follow and cross in sequence as the move continues. Price moves away from the Rainbow are seen as potential trend continuations leading to a greater Rainbow width, while price moves towards (or into) the Rainbow are seen as potential reversals leading to a contraction of the Rainbow width. The depth that price penetrates into the Rainbow can be used to judge the strength of the move.

Implementation

The Price, Periods, and MA Type inputs of the initial trend line (moving average) have been parameterized to allow the user full customization of the Rainbow Charts indicator. The Rainbow Oscillator also allows the user to adjust the Oscillator Periods for further customization of that indicator. However, in both indicators the recursive smoothing for the additional trend lines (moving averages) remains as a 2-period simple moving average of the previous moving average.
")]
	public class RainbowChartsIndicator : Indicator
	{
		// Price series picked by PriceType in OnInitialize. MA is the only line that reads it; the
		// other nine read only each other.
		IDataSeries _price;

		/// <summary>
		/// MA Price
		/// </summary>
		[Parameter("MA Price", Enums.ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType PriceType { get; set; }

		/// <summary>
		/// MA Period
		/// </summary>
		[Parameter("MA Periods", Enums.ParameterType.Integer, DefaultValue = 2, MinValue = 1)]
		public int Period { get; set; }

		/// <summary>
		/// MA Type
		/// </summary>
		[Parameter("MA Type", Enums.ParameterType.Enumeration, DefaultValue = Enums.MovingAverageType.Simple)]
		public Enums.MovingAverageType MAType { get; set; }

		/// <summary>
		/// Recursive Smoothing Periods
		/// </summary>
		[Parameter("Recursive Smoothing Periods", Enums.ParameterType.Integer, DefaultValue = 2, MinValue = 1)]
		public int RecPeriods { get; set; }

		/// <summary>
		/// Recursive Smoothing MA Type
		/// </summary>
		[Parameter("Recursive Smoothing MA Type", Enums.ParameterType.Enumeration, DefaultValue = Enums.MovingAverageType.Simple)]
		public Enums.MovingAverageType RecMAType { get; set; }

		/// <summary>
		/// MA
		/// </summary>
		[Output("(MA - Least Smooth)", Style = Enums.LineStyle.Solid, Thickness = 1, Color = Enums.OutputColor.Red)]
		public IIndicatorDataSeries MA { get; set; }

		/// <summary>
		/// R1
		/// </summary>
		[Output("(R1)", Style = Enums.LineStyle.Solid, Thickness = 1, Color = Enums.OutputColor.Orange)]
		public IIndicatorDataSeries R1 { get; set; }

		/// <summary>
		/// R2
		/// </summary>
		[Output("(R2)", Style = Enums.LineStyle.Solid, Thickness = 1, Color = Enums.OutputColor.Yellow)]
		public IIndicatorDataSeries R2 { get; set; }

		/// <summary>
		/// R3
		/// </summary>
		[Output("(R3)", Style = Enums.LineStyle.Solid, Thickness = 1, Color = (Enums.OutputColor)0x88FF11)]
		public IIndicatorDataSeries R3 { get; set; }

		/// <summary>
		/// R4
		/// </summary>
		[Output("(R4)", Style = Enums.LineStyle.Solid, Thickness = 1, Color = (Enums.OutputColor)0x35EA26)]
		public IIndicatorDataSeries R4 { get; set; }

		/// <summary>
		/// R5
		/// </summary>
		[Output("(R5)", Style = Enums.LineStyle.Solid, Thickness = 1, Color = (Enums.OutputColor)0x1AF7AE)]
		public IIndicatorDataSeries R5 { get; set; }

		/// <summary>
		/// R6
		/// </summary>
		[Output("(R6)", Style = Enums.LineStyle.Solid, Thickness = 1, Color = (Enums.OutputColor)0x2FD3E1)]
		public IIndicatorDataSeries R6 { get; set; }

		/// <summary>
		/// R7
		/// </summary>
		[Output("(R7)", Style = Enums.LineStyle.Solid, Thickness = 1, Color = (Enums.OutputColor)0x2996E7)]
		public IIndicatorDataSeries R7 { get; set; }

		/// <summary>
		/// R8
		/// </summary>
		[Output("(R8)", Style = Enums.LineStyle.Solid, Thickness = 1, Color = (Enums.OutputColor)0x2918F8)]
		public IIndicatorDataSeries R8 { get; set; }

		/// <summary>
		/// R9
		/// </summary>
		[Output("(R9 - Smoothest)", Style = Enums.LineStyle.Solid, Thickness = 1, Color = (Enums.OutputColor)0x9E1BF5)]
		public IIndicatorDataSeries R9 { get; set; }

		/// <summary>
		/// Initialize.
		/// </summary>
		protected override void OnInitialize()
		{
			// _price is assigned only here, so a changed PriceType reaches the calculation once
			// OnInitialize runs again.
			_price = CreateSeries(PriceType);
		}

		/// <summary>
		/// Calculate the value on requested index.
		/// </summary>
		/// <param name="index">The index.</param>
		protected override void OnCalculate(int index)
		{
			// With the defaults (Period 2, simple type), MA is the two-bar average of price,
			// matching the base line in the Description. Period and RecPeriods both declare a
			// MinValue of 1 in their Parameter attributes.
			MA[index] = All.Mov(index, _price, Period, MAType);
			// Each recursive line averages the previous line, not the price, so smoothing and lag
			// build up from R1 to R9. With simple two-bar averages, an MA of 10 on the prior bar
			// and 12 on this one gives R1 = 11. An R1 of 9 then 11 gives R2 = 10.
			R1[index] = All.Mov(index, MA, RecPeriods, RecMAType);
			// The order of these lines matters: each one reads the series assigned on the line
			// above at this index. Moving a line ahead of its source would make it read that
			// source before this bar's value has been written.
			R2[index] = All.Mov(index, R1, RecPeriods, RecMAType);
			R3[index] = All.Mov(index, R2, RecPeriods, RecMAType);
			R4[index] = All.Mov(index, R3, RecPeriods, RecMAType);
			// RecPeriods and RecMAType apply alike to all nine recursive lines; no line has its
			// own period or type.
			R5[index] = All.Mov(index, R4, RecPeriods, RecMAType);
			R6[index] = All.Mov(index, R5, RecPeriods, RecMAType);
			R7[index] = All.Mov(index, R6, RecPeriods, RecMAType);
			R8[index] = All.Mov(index, R7, RecPeriods, RecMAType);
			// R9, the last of the chain, is the smoothest line and the one shown as the Smoothest
			// MA in the Format string.
			R9[index] = All.Mov(index, R8, RecPeriods, RecMAType);
		}
	}
}
