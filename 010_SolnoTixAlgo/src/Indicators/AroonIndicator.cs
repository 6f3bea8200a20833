/*
 * Computes the Aroon lines and the Aroon oscillator for each bar index from high and low price
 * series. Each class creates its own high and low series once in OnInitialize. Then, at each
 * index, it passes them to AnalysisTools.hhvbars and llvbars over a window of Period + 1 bars and
 * scales each result against Period. AroonIndicator writes the up and down values to two output
 * series, while AroonOscillator keeps them local and stores only their difference. OnInitialize
 * has to run before OnCalculate, because OnCalculate reads the series fields it assigns.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
	/// <summary>
	/// Aroon Indicator
	/// </summary>
	[Indicator("Aroon Indicator", "{CAD2B685-91C3-4D86-A138-B781C014DB75}",
		IsOverlay = false,
		Format = @"Aroon Up (%Period%) = %AroonUp%
Aroon Down (%Period%) = %AroonDown%",
		Description = @"
Aroon Indicator

Overview

The Aroon indicator was developed by Tushar Chande in 1995. The Aroon indicator attempts to determine if a trading instrument is trending or not as well as define how strong the trend is. Since Chande designed this indicator to reveal the beginning of a new trend, he named it ""Aroon"" which means ""Dawn's Early Light"" in Sanskrit.

The Aroon indicator is constructed with two lines - Aroon(Up) and Aroon(Down). Aroon(up) is the amount of time (on a percentage basis) that has elapsed between the start of the time period and the point at which the highest price during that time period occurred. If the trading instrument is setting a new low for the given time period, Aroon(up) will be zero. However, if the trading instrument closes higher than it has during the rest of the time period, Aroon(up) will be +100. For each subsequent period that passes without another new high, Aroon(up) moves down by an amount equal to (1 / # of periods) x 100.

Technically, the formula for Aroon(up) is:
   [ [ (# of periods) - (# of periods since highest high during that time) ] / (# of periods) ] x 100

For example, consider plotting a 10-period Aroon(up) line on a daily chart. If the highest price for the past ten days occurred 6 days ago (4 days since the start of the time period), Aroon(up) for today would be equal to ((10-6)/10) x 100 = 40. If the lowest price in that same period happened yesterday (i.e. on day 9), Aroon(down) for today would be 90.

Aroon(down) is calculated in just the opposite manner, looking for new lows instead of new highs. When a new low is set, Aroon(down) is equal to +100. If the stock is setting a new high for the given time period, Aroon(down) will be zero. And so on...

The formula for Aroon(down) is:
   [ [ (# of periods) - (# of periods since lowest low during that time) ] / (# of periods) ] x 100

Interpretation 

Chande states that when Aroon(up) and Aroon(down) are in close proximity to each other and descending lower that the market is consolidating and no strong trend is evident. Aroon(up) dipping below 50 indicates that the current trend's upward momentum is gone. Similarly, Aroon(down) dipping below 50 indicates that the current trend's downward momentum is gone. Values above 70 indicate a strong trend in the same direction as the Aroon (up or down). Values below 30 indicate a strong trend in the opposite direction.
")]
	[LevelLine(50, Style = LineStyle.Dot)]
	[LevelLine(70, Style = LineStyle.Dot)]
	[LevelLine(30, Style = LineStyle.Dot)]
	public class AroonIndicator : Indicator
	{
		/// <summary>
		/// Gets or sets lookback period
		/// </summary>
		[Parameter("Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 100)]
		public int Period { get; set; }

		/// <summary>
		/// Returns a number between 0 and 100 corresponding to the periods since the highest high in a given period
		/// </summary>
		[Output("Aroon Up", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
		public IIndicatorDataSeries AroonUp { get; set; }

		/// <summary>
		/// Returns a number between 0 and 100 corresponding to the periods since the lowest low in a given period
		/// </summary>
		[Output("Aroon Down", Style = LineStyle.Dash, Thickness = 1, Color = OutputColor.Blue)]
		public IIndicatorDataSeries AroonDown { get; set; }

		// High series read by hhvbars; the low series below is read by llvbars. Both stay null
		// until OnInitialize assigns them.
		private IDataSeries _hSeries;
		private IDataSeries _lSeries;

		/// <summary>
		/// Handles initialization of indicator object
		/// </summary>
		protected override void OnInitialize()
		{
			// Created once per instance. Every OnCalculate call reads these series, so calculation
			// depends on initialization having run first.
			_hSeries = CreateSeries(DataSeriesType.High);
			_lSeries = CreateSeries(DataSeriesType.Low);
		}

		/// <summary>
		/// Calculates based on the passed index
		/// </summary>
		/// <param name="index">Index to update</param>
		protected override void OnCalculate(int index)
		{
			// The window passed is Period + 1 bars, so with Period 14 the lookup covers 15 bars.
			// The returned value is subtracted from Period and scaled by Period and 100: a result
			// of 0 gives (14 - 0) / 14 * 100 = 100, and a result of 14 gives 0. Period's parameter
			// limits start at 1, so the divisor is not zero within them.
			AroonUp[index] = ((Period - AnalysisTools.hhvbars(_hSeries, index, Period+1)) / Period * 100);
			// Mirror of the up line, using the low series and llvbars over the same Period + 1
			// window, so both outputs share one scale at each index.
			AroonDown[index] = ((Period - AnalysisTools.llvbars(_lSeries, index, Period + 1)) / Period * 100);
		}
	}

	/// <summary>
	/// Aroon Oscillator
	/// </summary>
	[Indicator("Aroon Oscillator", "{44ABD59C-6184-4CBD-9751-50AD14CD8E4A}", Format = @"Aroon Oscillator (%Period%) = %AroonOsc%",
		IsOverlay = false,
		Description = @"Aroon Oscillator

Overview

The Aroon Oscillator is derived from the Aroon Indicator. The Aroon Oscillator is constructed by subtracting Aroon(down) from Aroon(up). Since Aroon(up) and Aroon(down) oscillate between 0 and +100, the Aroon Oscillator oscillates between -100 and +100.

Interpretation

The Aroon Oscillator indicates and upward trend when it is above zero and a downward trend when it is below zero. The farther away the oscillator is from the zero line, the stronger the trend.")]
	[LevelLine(0, Style = LineStyle.Dot, Color = OutputColor.Black)]
	[LevelLine(50, Style = LineStyle.Dot, Color = OutputColor.Red)]
	[LevelLine(-50, Style = LineStyle.Dot, Color = OutputColor.Red)]
	public class AroonOscillator : Indicator
	{
		/// <summary>
		/// Lookback period
		/// </summary>
		[Parameter("Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 100)]
		public int Period { get; set; }

		/// <summary>
		/// Difference between Aroon(up) and Aroon(down)
		/// </summary>
		[Output("Aroon Osc", Style = LineStyle.Histogram, Thickness = 1, Color = OutputColor.Blue)]
		public IIndicatorDataSeries AroonOsc { get; set; }

		/// <summary>
		/// The oscillator builds its own high and low series rather than reading from an
		/// AroonIndicator instance.
		/// </summary>
		private IDataSeries _h;
		private IDataSeries _l;

		/// <summary>
		/// Initialization
		/// </summary>
		protected override void OnInitialize()
		{
			// Must run before OnCalculate, which reads _h and _l on every call.
			_h = CreateSeries(DataSeriesType.High);
			_l = CreateSeries(DataSeriesType.Low);
		}

		/// <summary>
		/// Push data to the indicator
		/// </summary>
		/// <param name="index">Index to update</param>
		protected override void OnCalculate(int index)
		{
			// Same formula as AroonIndicator's up line, with the division done by All.Div. The
			// result is held locally and written to no output series; with Period 14 and a lookup
			// result of 0, aroonUp is 100.
			var aroonUp = All.Div(Period - AnalysisTools.hhvbars(_h, index, Period + 1), Period) * 100;
			// Down value from the low series. The histogram is up minus down, so aroonUp 100 with
			// aroonDown 0 gives 100, and the reverse gives -100.
			var aroonDown = All.Div(Period - AnalysisTools.llvbars(_l, index, Period + 1), Period) * 100;

			// Calculate it
			AroonOsc[index] = aroonUp - aroonDown;
		}
	}
}
