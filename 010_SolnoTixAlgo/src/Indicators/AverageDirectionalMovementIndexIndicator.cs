/*
 * Computes Wilder-style directional movement per bar: true range, plus and minus movement, the two
 * directional indices, their normalized spread and a smoothed average of that spread. The base
 * class writes each intermediate series at the current index before the All.Wilders call that
 * smooths it, so the order of steps in OnCalculate matters. The ADX subclass only re-declares ADX
 * with an Output attribute. The ADXR subclass runs the base calculation and then averages ADX with
 * an earlier ADX value.
 */
using System;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
	/// <summary>
	/// Base class for DMI indicators
	/// </summary>
	[LevelLine(20, Style = LineStyle.Dot, Color = OutputColor.Red)]
	public class AverageDirectionalMovementIndexIndicatorBase : Indicator
	{
		/// <summary>
		/// Created in OnInitialize. The close series is only read at offset -1, for true range.
		/// </summary>
		private IDataSeries _h;
		private IDataSeries _l;
		private IDataSeries _c;

		/// <summary>
		/// Lookback period for calculation
		/// </summary>
		[Parameter("DX Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 100)]
		public int Period { get; set; }

		/// <summary>
		/// Sets the Wilders length that smooths Dif into ADX. In the ADXR subclass it also sets the
		/// offset 1 - SmoothingPeriod, which is -13 at the default of 14.
		/// </summary>
		[Parameter("ADX/ADXR Smoothing Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 100)]
		public int SmoothingPeriod { get; set; }

		/// <summary>
		/// ADX indicator output
		/// </summary>
		public virtual IIndicatorDataSeries ADX { get; set; }

		/// <summary>
		/// True range intermediate calculation
		/// </summary>
		public IIndicatorDataSeries Tr { get; set; }

		/// <summary>
		/// Plus DM intermediate calculation
		/// </summary>
		public IIndicatorDataSeries PlusDm { get; set; }

		/// <summary>
		/// Minus DM intermediate calculation
		/// </summary>
		public IIndicatorDataSeries MinusDm { get; set; }

		/// <summary>
		/// DX indicator output
		/// </summary>
		public IIndicatorDataSeries Dif { get; set; }

		/// <summary>
		/// Must run before OnCalculate, which reads all three series on every call.
		/// </summary>
		protected override void OnInitialize()
		{
			_h = CreateSeries(DataSeriesType.High);
			_l = CreateSeries(DataSeriesType.Low);
			_c = CreateSeries(DataSeriesType.Close);
		}

		protected override void OnCalculate(int index)
		{
			// Calculate True Range (Tr)
			var h = All.Ref(_c, index, -1) > _h[index] ? All.Ref(_c, index, -1) : _h[index];
			// Together with h, this stretches the bar's range to take in the close at offset -1.
			// High 10, low 8 and that close 11 give h 11, l 8 and Tr 3, while a close of 9 leaves
			// Tr at 2.
			var l = All.Ref(_c, index, -1) < _l[index] ? All.Ref(_c, index, -1) : _l[index];
			// Stored before its smoothing below. In the PlusDm and MinusDm assignments that
			// follow, only the larger of the upward move (high minus earlier high) and the
			// downward move (earlier low minus low) is kept, and the other gets 0. Equal moves in
			// both directions give 0 to both.
			Tr[index] = h - l;

			// Calculate PDM
			PlusDm[index] =
				_h[index] > All.Ref(_h, index, -1) && _l[index] >= All.Ref(_l, index, -1) ? _h[index] - All.Ref(_h, index, -1) :
				_h[index] > All.Ref(_h, index, -1) && _l[index] < All.Ref(_l, index, -1) && _h[index] - All.Ref(_h, index, -1) > All.Ref(_l, index, -1) - _l[index] ? _h[index] - All.Ref(_h, index, -1) : 0;

			// Calculate MDM
			MinusDm[index] =
				_l[index] < All.Ref(_l, index, -1) && _h[index] <= All.Ref(_h, index, -1) ? All.Ref(_l, index, -1) - _l[index] :
				_h[index] > All.Ref(_h, index, -1) && _l[index] < All.Ref(_l, index, -1) && _h[index] - All.Ref(_h, index, -1) < All.Ref(_l, index, -1) - _l[index] ? All.Ref(_l, index, -1) - _l[index] : 0;

			// Intermediate calculations
			var pDI = All.Div(100 * All.Wilders(index, PlusDm, Period), All.Wilders(index, Tr, Period));
			// Both indices divide by the same smoothed Tr, and the 100 factor puts them on a
			// percentage scale.
			var mDI = All.Div(100 * All.Wilders(index, MinusDm, Period), All.Wilders(index, Tr, Period));

			// Final calcs
			var num = Math.Abs(pDI - mDI);
			// With pDI 30 and mDI 10, num is 20 and den is 40, so Dif becomes 0.5: a fraction, not
			// a percentage.
			var den = pDI + mDI;

			// Calculate DIF and ADX
			Dif[index] = All.Div(num, den);
			// Uses SmoothingPeriod, not Period. The 100 factor comes after smoothing, so a
			// smoothed Dif of 0.5 gives an ADX of 50.
			ADX[index] = 100 * (All.Wilders(index, Dif, SmoothingPeriod));
		}
	}

	/// <summary>
	/// Directional Movement Index Indicator (ADX)
	/// </summary>
	[Indicator("Average Directional Movement Index (ADX)", "{D3A37CD3-81C9-4E34-986B-6E7DF0904BFF}", IsOverlay = false,
		Format = @"ADX (%Period%,%SmoothingPeriod%) = %ADX%",
		Description = @"Average Directional Movement Index (ADX)

Overview

The Average Directional Movement Index (ADX) is a momentum indicator developed by J. Welles Wilder and described in his book 'New Concepts in Technical Trading Systems', written in 1978. The ADX is constructed from two other Wilders' indicators: the Positive Directional indicator (+DI) and the Negative Directional Indicator (-DI). The +DI and -DI indicators are commonly referred to as the Directional Movement Index. Combining the +/-DI and applying a Wilders() smoothing filter results in the final ADX value.

Interpretation

The ADX's main purpose is to measure the strength of market trends on a 0-100 scale; the higher the ADX value the stronger the trend. It should be noted that while the direction of price is important to the ADX's calculation, the ADX itself is not a directional indicator. Values above 40 indicate very strong trending while values below 20 indicate non-trending or ranging market conditions. 

Traders typically use the ADX as a filter along with other indicators to create a more concrete trading methodology. Many traders view ADX turning up from below 20 as an early signal of a new emerging trend while, conversely, a declining ADX turning down from above 40 as deterioration of the current trend. Wilder suggests using the ADX as part of a system that includes the +DI and -DI indicators. (See the Directional Movement System indicator for additional details)

Implementation

Users can define the DMI Periods and the ADX Smoothing Periods to allow for full customization of the ADX indicator. Often times these values will be the set the same, but users are encouraged to experiment with a variety of their own combinations of values. A horizontal reference line is displayed at the +20 level.")]
	public class AverageDirectionalMovementIndexIndicator : AverageDirectionalMovementIndexIndicatorBase
	{
		/// <summary>
		/// ADX indicator output
		/// </summary>
		[Output("(ADX)", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Aqua)]
		public override IIndicatorDataSeries ADX { get; set; }
	}

	/// <summary>
	/// Directional Movement Index Rating Indicator (ADXR)
	/// </summary>
	[Indicator("Average Directional Movement Index Rating (ADXR)", "{854A5E13-AD5E-4F06-A678-945DB447EAD9}", IsOverlay = false,
		Format = @"ADXR (%Period%,%SmoothingPeriod%) = %ADXR%",
		Description = @"Average Directional Movement Index Rating (ADXR)

Overview

The Average Directional Movement Index Rating (ADXR) indicator is an attempt to quantify the momentum change of the ADX indicator. It was developed by J. Welles Wilder and described in his book 'New Concepts in Technical Trading Systems', written in 1978. The ADXR is constructed adding the current ADX value and an ADX value n-Periods ago and then dividing that sum by two. This additional smoothing step causes the ADXR to be slightly less responsive to changes in the trend than the ADX. According to Wilder, this smoothing step was used to help compensate for the variance of excessive tops and bottoms.

Interpretation

The ADXR is used in much the same way as the ADX; the higher the ADXR value the stronger the trend. Values above 40 indicate very strong trending while values below 20 indicate non-trending or ranging market conditions. 

Wilder suggests using the ADXR (or ADX) as part of a system that includes the +DI and -DI indicators. (See the Directional Movement System indicator for additional details)

Implementation

Users can define the DMI Periods and the ADX Smoothing Periods to allow for full customization of the ADXR indicator. Often times these values will be the set the same, but users are encouraged to experiment with a variety of their own combinations of values. A horizontal reference line is displayed at the +20 level.")]
	public class AverageDirectionalMovementIndexRatingIndicator : AverageDirectionalMovementIndexIndicatorBase
	{
		/// <summary>
		/// ADXR indicator output
		/// </summary>
		[Output("ADXR", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Blue)]
		public IIndicatorDataSeries ADXR { get; set; }

		protected override void OnCalculate(int index)
		{
			// Must come first, since it writes ADX[index], which the next line reads. With the
			// default 14 the earlier value is at offset -13, and ADX 30 now with 20 there gives an
			// ADXR of 25. A SmoothingPeriod of 1 gives offset 0, so ADXR equals ADX.
			base.OnCalculate(index);

			// Calculate ADXR
			ADXR[index] = (ADX[index] + All.Ref(ADX, index, 1 - SmoothingPeriod)) / 2;
		}
	}
}
