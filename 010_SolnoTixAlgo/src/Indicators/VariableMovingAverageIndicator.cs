/*
 * Builds a recursive average of the chosen price series whose weight comes from the absolute CMO
 * over Periods bars. Each bar combines the current price with the previous bar's VMA through
 * Indicators.VIDYA.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using System;

namespace SolnoTix.Algo.Indicators
{
	[Indicator("Variable Moving Average", "{D25D4D1F-EF55-4DE8-9A9E-1A63AE7C088B}",
		Format = "Variable Moving Average(%Price%,%Periods%) = %VMA%",
		IsOverlay = true,
		Description = "\r\nVariable Moving Average\r\n\r\nOverview:\r\nA Variable Moving Average is an exponential moving average that adjusts to volatility.\r\n\r\nInterpretation:\r\nA Moving Average is most often used to average values for a smoother representation of the underlying price or indicator.\r\n")]
	public class VariableMovingAverageIndicator : Indicator
    {
		[Parameter("Periods", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 100)]
        public int Periods { get; set; }
		[Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Open)]
        public DataSeriesType Price { get; set; }
		[Output("VMA", Style = LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
		public IIndicatorDataSeries VMA { get; set; }
		private IDataSeries _series;

		protected override void OnInitialize()
		{
			this._series = CreateSeries(Price);
		}

        protected override void OnCalculate(int index)
        {
            // The absolute value is scaled by 1/100, so a CMO of -40 and a CMO of 40 both give
            // 0.4.
            double cmo = Math.Abs(Indicators.CMO(index, this._series, Periods)) / 100.0;
            double prevVma = this.VMA[index + 1];
            // When there is no previous value, as on the first computed bar, the recursion starts
            // from 0.
            double prevValue = double.IsNaN(prevVma) ? 0.0 : prevVma;
            double vidya = this.Indicators.VIDYA(cmo, this._series[index], prevValue, 1.0);
            // A NaN result is stored as 0 so that later bars have a number to build on, except at
            // the last position, which keeps its NaN.
            this.VMA[index] = (double.IsNaN(vidya) && index != this.VMA.Count - 1) ? 0.0 : vidya;
        }
	}
}
