/*
 * Measures how far a short simple moving average of price sits from a long one, as a percentage of
 * the long average, to judge whether price is trending. OnInitialize builds the price series once.
 * Each OnCalculate call takes both averages at that bar and writes one value to RAVI, which is
 * drawn with a dotted level line at 3.
 */
using System;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Data;
using SolnoTix.Algo.Utilities;

namespace SolnoTix.Algo.Data.Indicators
{
	[IndicatorAttribute("Chande's Range Action Verification Index", "{FA617657-0440-42B7-B896-263D1D3A3D4F}", Format = "Chande's RAVI (%PriceType%,%ShortPeriod%,%LongPeriod%) = %RAVI%", IsOverlay = false, Description = "Range Action Verification Index\n\nOverview\n\nDeveloped by Tushar Chande, The Range Action Verification Index (RAVI) indicator is used to help identify whether the market is trending (similar to the ADX). If the RAVI is over 3% the market is said to be trending.")]
	[LevelLineAttribute(3, Style = LineStyle.Points, Color = OutputColor.Red)]
	public class ChandesRangeActionVerificationIndexIndicator : Indicator
	{
		/// <summary>
		/// Price series from PriceType, shared by both averages.
		/// </summary>
		private IDataSeries _price;
		[ParameterAttribute("Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		
		public DataSeriesType PriceType
		{
			get;
			set;
		}
		
		/// <summary>
		/// Nothing requires ShortPeriod to be below LongPeriod; because the gap is taken as an
		/// absolute value, swapping the two periods only changes which average is the divisor.
		/// </summary>
		[ParameterAttribute("Short Period", ParameterType.Integer, DefaultValue = 7, MinValue = 1, MaxValue = 100)]
		public int ShortPeriod
		{
			get;
			set;
		}
		
		[ParameterAttribute("Long Period", ParameterType.Integer, DefaultValue = 65, MinValue = 1, MaxValue = 100)]
		public int LongPeriod
		{
			get;
			set;
		}
		
		[OutputAttribute("RAVI", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Teal)]
		public IIndicatorDataSeries RAVI
		{
			get;
			set;
		}
		
		protected override void OnInitialize()
		{
			_price = CreateSeries(PriceType);
		}
		
		protected override void OnCalculate(int index)
		{
			// Absolute gap between the two averages times 100, divided by the long average; e.g.
			// averages 103 and 100 give 100 * 3 / 100 = 3. The long average is computed twice
			// with identical inputs.
			RAVI[index] = All.Div(Math.Abs(100.0 * (All.Mov(index, _price, ShortPeriod, MovingAverageType.Simple) - All.Mov(index, _price, LongPeriod, MovingAverageType.Simple))), All.Mov(index, _price, LongPeriod, MovingAverageType.Simple));
		}
	}
}
