/*
 * Scores the trend of a price series by comparing each bar's price with earlier bars. OnInitialize
 * builds the series from PriceType once. Each OnCalculate call adds +1 or -1 for each comparison
 * and writes the total to TrendScore, which is plotted against a dotted zero line.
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
	[IndicatorAttribute("Chande's TrendScore", "{022A6E15-3E96-4930-A34A-F9E35D75383F}", Format = "Chande's TrendScore (%PriceType%) = %TrendScore%", IsOverlay = false, Description = "Chande's TrendScore\n\nOverview\n\nChande's Trendscore indicator was described by Tushar Chande in the September 1993 edition of Stock & Commodities magazine. \n\nThe TrendScore attempts to make a quantitative and qualitative determination of the direction and strength of a market trend by comparing the current close price to previous close prices over the last 20 periods.\n\nInterpretation\n\nThe TrendScore indicator oscillates between +10 and -10. A +10 reading indicates a strong uptrend is underway. A -10 reading indicates a strong downtrend is underway. Readings above 0 suggest an upward trend of varying strength and readings below 0 suggest a downward trend of varying strength.")]
	[LevelLineAttribute(0, Style = LineStyle.Points, Color = OutputColor.Black)]
	public class ChandesTrendScoreIndicator : Indicator
	{
		private IDataSeries _series;
		[ParameterAttribute("Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		
		public DataSeriesType PriceType
		{
			get;
			set;
		}
		
		[OutputAttribute("TrendScore", Style = LineStyle.Solid, Thickness = 2, Color = OutputColor.Teal)]
		public IIndicatorDataSeries TrendScore
		{
			get;
			set;
		}
		
		protected override void OnInitialize()
		{
			_series = CreateSeries(PriceType);
		}
		
		protected override void OnCalculate(int index)
		{
			double currentPrice = _series[index];
			double trendScore = 0.0;
			// Offsets 11 through 20 give ten comparisons, so the score is an even number from -10
			// to +10. A price above six of those bars and below four gives 6 - 4 = 2. A tie counts
			// as +1 because the test uses >=.
			for (int i = 11; i <= 20; i++)
			{
				trendScore += ((currentPrice >= _series[index + i]) ? 1 : -1);
			}
			TrendScore[index] = trendScore;
		}
	}
}
