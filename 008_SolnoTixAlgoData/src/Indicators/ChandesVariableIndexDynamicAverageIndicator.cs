/*
 * Draws a volatility-adjusted moving average over the price chart. Each OnCalculate call takes a
 * CMO of price over Period and scales its absolute value into a factor. It passes that factor, the
 * current price and the previous average to Indicators.VIDYA, so each bar's result in Res depends
 * on the bar before it. Vidya copies Res once enough bars exist; before that it shows the price or
 * NaN, depending on TsMode.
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
	[IndicatorAttribute("Chande's Variable Index Dynamic Average (VIDYA)", "{752131d9-0386-4667-906d-80c97ad543bd}", Format = "Chande's VIDYA (%PriceType%, %Period%,%pds%) = %Vidya%", IsOverlay = true, Description = "\nChande's Variable Index Dynamic Average (VIDYA)\n\nOverview\n\nDeveloped by Tushar Chande, the Variable Index Dynamic Average (VIDYA) indicator was described in the March 1992 edition of Stock & Commodities magazine. \n\nChande's VIDYA is a moving average that automatically adjusts its speed based on market volatility. The absolute value of a 9-period Chande Momentum Oscillator is used for the volatility index.\n\t\t\n")]
	public class ChandesVariableIndexDynamicAverageIndicator : Indicator
	{
		private IDataSeries _price;
		[ParameterAttribute("CMO Periods", ParameterType.Integer, DefaultValue = 9, MinValue = 3, MaxValue = 9999)]
		public int Period
		{
			get;
			set;
		}
		
		[ParameterAttribute("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Close)]
		public DataSeriesType PriceType
		{
			get;
			set;
		}
		
		[ParameterAttribute("VIDYA Periods", ParameterType.Integer, DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
		public int pds
		{
			get;
			set;
		}
		
		[OutputAttribute("VIDYA", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
		public IIndicatorDataSeries Vidya
		{
			get;
			set;
		}
		
		public IIndicatorDataSeries UpDay
		{
			get;
			set;
		}
		
		public IIndicatorDataSeries DownDay
		{
			get;
			set;
		}
		
		
		public IIndicatorDataSeries Res
		{
			get;
			set;
		}
		
		internal bool TsMode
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
			double currentPrice = _price[index];
			double previousPrice = _price[index + 1];
			double cmo = Indicators.CMO(index, _price, Period);
			// A CMO of 40 or -40 both give 0.4; only the size of the momentum matters, not its
			// sign.
			double absCmo = Math.Abs(cmo) / 100.0;
			// Needs pds + 2 bars of price before Res gets a value; on earlier bars Res is NaN.
			bool enoughPriceData = _price.HasEnoughData(index, pds + 2);
			// Seed for the recursion: the previous Res, or, through All.IsNaN, the current price
			// when TsMode is set and the previous price otherwise.
			double prev = All.IsNaN(Res[index + 1], TsMode ? currentPrice : previousPrice);
			Res[index] = enoughPriceData ? Indicators.VIDYA(absCmo, currentPrice, prev, pds) : double.NaN;
			// Before there is enough data, the plot follows price, unless TsMode is set, in which
			// case it stays blank with NaN.
			Vidya[index] = (enoughPriceData ? Res[index] : (TsMode ? double.NaN : currentPrice));
		}
	}
}
