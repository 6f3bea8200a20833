/*
 * Plots the CMO of a chosen price series and leaves the whole calculation to Indicators.CMO.
 * OnInitialize builds the price series from PriceType once. Each OnCalculate call then writes one
 * value into the CMO output at the same index. Dotted level lines are drawn at -50, 0 and +50 so
 * the plot can be read against those bounds.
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
	[IndicatorAttribute("Chande's Momentum Oscillator", "{5BDFB06D-CB6C-4AC6-84CD-14B157D00D0B}", Format = "Chande's Momentum Osc. (%PriceType%,%Period%) = %CMO%", IsOverlay = false, Description = "Chande's Momentum Oscillator\n\nOverview\n\nThe Chande Momentum Oscillator (CMO) was developed by Tushar Chande and explained in the book 'The New Technical Trader' by Tushar Chande and Stanley Kroll. The CMO was designed to calculate what Chande refers to as “pure momentum”. The CMO is similar to, yet unique from, other momentum-oriented indicators such as the RSI, Stochastic, and Rate-of-Change.\n\nThe CMO uses data for both up days and down days in the numerator, thereby directly measuring momentum. The calculations are performed on unsmoothed data. This allows for short-term extreme movements to be less hidden. However, smoothing can be applied to the CMO if desired. The scale is bound between +100 and -100 thus allowing the user to clearly see changes in net momentum using the 0 level as a balance point.\n\nInterpretation\n\nThe Chande Momentum Oscillator can be used to measure several conditions:\n\nIdentifying Overbought/oversold Conditions: Looking for extreme overbought or oversold conditions is the primary method of interpreting the CMO. As a general rule, Mr. Chande quantifies an overbought level at +50 and the oversold level at -50. At +50, up-day momentum is three times the down-day momentum; At -50, down-day momentum is three times the up-day momentum. These levels essentially correspond to the common 70/30 levels used with the RSI indicator.\n\nUsing a CMO Trigger Line: Trade entry and exit rules can be created by plotting a moving average of the CMO as a 'trigger' line. For example, using the default 20-period CMO, a 9-period moving average may serve as a good trigger line. Buy when the CMO crosses above the 9-period trigger line; sell when it crosses below it.\n\nTrendiness:  The CMO can also be used to measure the degree of trendiness an instrument exhibits. Higher CMO values correspond to betting trendiness while lower values of CMO indicate a possible trading range.\n\nDivergence:  Although not specifically mentioned in Chande's book, looking for divergence between the CMO and the instrument's price may also be a viable strategy as it often is with other similar momentum-oriented indicators.")]
	[LevelLineAttribute(-50.0, Style = LineStyle.Points, Color = OutputColor.Red)]
	[LevelLineAttribute(0.0, Style = LineStyle.Points, Color = OutputColor.Black)]
	[LevelLineAttribute(50.0, Style = LineStyle.Points, Color = OutputColor.Red)]

	public class ChandesMomentumOscillatorIndicator : Indicator
	{
		// Built once in OnInitialize from PriceType and passed to Indicators.CMO on every bar, so
		// it must exist before OnCalculate runs.
		private IDataSeries _price;
		[ParameterAttribute("Price Type", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		
		public DataSeriesType PriceType
		{
			get;
			set;
		}
		
		// Lookback handed to Indicators.CMO; the parameter attribute limits it to 1 through 100,
		// with a default of 14.
		[ParameterAttribute("Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 100)]
		public int Period
		{
			get;
			set;
		}
		
		// The only output; the Format string shows its latest value after the price type and the
		// period.
		[OutputAttribute("CMO", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
		public IIndicatorDataSeries CMO
		{
			get;
			set;
		}
		
		protected override void OnInitialize()
		{
			_price = CreateSeries(PriceType);
		}
		
		// Stores the helper's result directly, so whatever it returns for a bar, including NaN,
		// goes straight into the plot at that index.
		protected override void OnCalculate(int index)
		{
			CMO[index] = Indicators.CMO(index, _price, Period);
		}
	}
}
