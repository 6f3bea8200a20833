/*
 * Computes the Detrended Price Oscillator: the selected price minus a simple moving average taken
 * from a shifted position. OnInitialize picks the price series and fixes the shift from Period.
 * OnCalculate stores the Period-bar average at each index in SMA, then subtracts the SMA stored
 * _shift positions further on.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using System;

namespace SolnoTix.Algo.Data.Indicators
{
	[Indicator("Detrended Price Oscillator (DPO)", "{B0773E51-A325-4F27-8C80-2DAAC861BD2F}",
		Format = "DPO (%PriceType%,%Period%) = %DPOsc%",
		IsOverlay = false, Description = "\nDetrended Price Oscillator (DPO)\n\nOverview\n\nThe Detrended Price Oscillator (DPO), described in Steven Achelis' book \"Technical Analysis A-Z\", attempts to eliminate the trend in prices by filtering out cycles longer than its moving average. It accomplishes this by comparing the current price to a moving of price (n/2)+1 periods ago. By detrending prices, shorter-term cycles are more easily identified allowing for a quicker determination of potential overbought and oversold levels.\n\nInterpretation\n\nThe Detrended Price Oscillator can be used in a variety of ways:\n\nIdentifying Overbought/oversold Conditions: Identifying common overbought and oversold values based on observation of past behavior of the DPO, trade long when the DPO crosses below and then back above the oversold value and trade short when the DPO crosses above and then back below the overbought value. \n\nGoing with the trend: The DPO can also be used to signal long trades when the DPO crosses above the zero line and short trades when it crosses below the zero line.\n\nDivergence: Look for divergence between the DPO and the instrument's price; bullish divergence occurs when the DPO makes a higher low while price makes a lower low; bearish divergence occurs when the DPO makes a lower high while the price makes a higher high.\n")]
	[LevelLine(0, Style = LineStyle.Dash, Color = OutputColor.Black)]
	public class DetrendedPriceOscillatorIndicator : Indicator
	{
		[Parameter("Period", DefaultValue = 20, MinValue = 1, MaxValue = 9999)]
		public int Period { get; set; }

		[Parameter("Price Type", ParameterType.Enumeration, DefaultValue = SolnoTix.Algo.DataSeriesType.Close)]
		public SolnoTix.Algo.DataSeriesType PriceType { get; set; }

		[Output("Osc", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries DPOsc { get; set; }

        public SolnoTix.Algo.Interfaces.IIndicatorDataSeries SMA { get; set; }

        // Both fields are set once in OnInitialize, so PriceType and Period must be assigned
        // before it runs.
        private SolnoTix.Algo.Interfaces.IDataSeries _price;
		private int _shift;

		protected override void OnInitialize()
		{
			_price = CreateSeries(PriceType);
			// Integer division: Period 20 gives 20 / 2 + 1 = 11, Period 5 gives 3 and Period 1
			// gives 1.
			_shift = Period / 2 + 1;
		}

		protected override void OnCalculate(int index)
		{
			SMA[index] = Indicators.Mov(index, _price, Period, Enums.MovingAverageType.Simple);
			// The average read here belongs to index + _shift, not to index. With Period 20, the
			// price at index is compared with the SMA stored 11 positions on.
			DPOsc[index] = _price[index] - SMA[index + _shift];
		}
	}
}
