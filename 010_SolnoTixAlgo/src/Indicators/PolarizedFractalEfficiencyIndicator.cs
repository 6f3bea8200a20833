using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Indicators
{
	/// <summary>
	/// Polarized Fractal Efficiency
	/// </summary>
	[Indicator("Polarized Fractal Efficiency", "{82e3b717-2255-4a2d-9283-c2249cb24a2e}", Format = "Polarized Fractal Efficiency (%Price%,%length%,%smooth%) = %pfe%", IsOverlay = false,
		Description = @"
Polarized Fractal Efficiency

Overview

The Polarized Fractal Efficiency indicator (PFE) was developed by Hans Hannula.  It was introduced in the January 1994 issue of Technical Analysis of Stocks and Commodities magazine. The PFE is used to gauge how trendy or congested price action is. 

Interpretation

PFE readings above zero mean that the trend is up; the higher the value the more efficient (trendy) the upward movement is. PFE readings below zero mean that the trend is down; the lower the value the more efficient (trendy) the downward movement is. Readings around zero indicate choppy, less efficient movement.
")]
	[LevelLine(0.0, Color = Enums.OutputColor.Black, Style = Enums.LineStyle.Dash)]
	public class PolarizedFractalEfficiencyIndicator : Indicator
	{
		IDataSeries _price;

		/// <summary>
		/// Price
		/// </summary>
		[Parameter("Price", Enums.ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType Price { get; set; }

		/// <summary>
		/// Periods
		/// </summary>
		[Parameter("Periods", Enums.ParameterType.Integer, DefaultValue = 10)]
		public int Length { get; set; }

		/// <summary>
		/// Smoothing Periods
		/// </summary>
		[Parameter("Smoothing Periods", Enums.ParameterType.Integer, DefaultValue = 5)]
		public int Smooth { get; set; }

		/// <summary>
		/// (PFE)
		/// </summary>
		[Output("(PFE)", Style = Enums.LineStyle.Solid, Thickness = 1, Color = Enums.OutputColor.DarkBlue)]
		public IIndicatorDataSeries Pfe { get; set; }

		public IIndicatorDataSeries Series { get; set; }

		public IIndicatorDataSeries SeriesForSum { get; set; }

		/// <summary>
		/// Initialize.
		/// </summary>
		protected override void OnInitialize()
		{
			_price = CreateSeries(Price);
		}

		/// <summary>
		/// Calculate the value on requested index.
		/// </summary>
		/// <param name="index">The index.</param>
		protected override void OnCalculate(int index)
		{
			// Straight-line distance from the bar Length periods back to this one, treating each
			// bar as one time step: the price change is squared and Length squared is added. For a
			// 3-point change over 10 periods this is sqrt(9 + 100) ≈ 10.44.
			var mom = System.Math.Sqrt(System.Math.Pow(All.Roc(index, _price, Length, RocMode.Points), 2) + System.Math.Pow(Length, 2));


			// Length of the one-bar segment ending here, sqrt(change squared + 1); a bar with no
			// change still contributes 1, so the sum below is never zero once Length bars are
			// summed.
			SeriesForSum[index] = System.Math.Sqrt(System.Math.Pow(All.Roc(index, _price, 1, RocMode.Points), 2) + 1);
			// Path length over the last Length one-bar segments; the ratio of the straight
			// distance to this sum lies in (0, 1] and reaches 1 only for a perfectly straight
			// move.
			var sum = All.Sum(SeriesForSum, index, Length, true);
			// The efficiency is signed by the direction of the move over Length bars: positive
			// only when price is strictly above its value Length bars ago, otherwise negative, so
			// an unchanged price counts as a decline.
			Series[index] = (LogicalExtension.Greater(_price[index], All.Ref(_price, index, -Length)) == 1) ? 100 * mom / sum : -100 * mom / sum;
			// The raw signed efficiency is smoothed with an exponential average of Smooth periods,
			// and Series must be filled at this index before this call reads it.
			Pfe[index] = All.Mov(index, Series, Smooth, Enums.MovingAverageType.Exponential);
		}
	}
}
