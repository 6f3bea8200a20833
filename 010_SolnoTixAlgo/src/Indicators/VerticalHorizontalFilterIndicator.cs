/*
 * Measures how directional the chosen price series is: the span between the highest and lowest
 * values over Period bars, divided by the sum of absolute bar-to-bar changes over the same count.
 * DiffSeries stores each bar's change so that Sum can total them.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;
using System;

namespace SolnoTix.Algo.Indicators
{
	[Indicator("Vertical Horizontal Filter", "{5FA2C9F9-8C06-44CD-9C46-D97EE78E0A45}",
		Format = "Vertical Horizontal Filter(%Price%,%Period%) = %VHF%",
		IsOverlay = false,
		Description = "\r\nVertical Horizontal Filter\r\n\r\nOverview:\r\nThe Vertical Horizontal Filter (VHF) identifies whether a market is in a trending or choppy movement phase.\r\n\r\nInterpretation:\r\nThe VHF indicator is most commonly used as an indicator of market volatility. It is also frequently used as a component for other technical indicators.\r\n")]
	public class VerticalHorizontalFilterIndicator : Indicator
	{
		[Parameter("Period", ParameterType.Integer, DefaultValue = 14, MinValue = 1, MaxValue = 100)]
        public int Period { get; set; }
		[Parameter("Price", ParameterType.Enumeration, DefaultValue = DataSeriesType.Open)]
        public DataSeriesType Price { get; set; }
		[Output("VHF", Style= LineStyle.Solid, Thickness = 1, Color = OutputColor.Blue)]
        public IIndicatorDataSeries VHF { get; set; }
		public IIndicatorDataSeries DiffSeries { get;set; }

		private IDataSeries _series;

		protected override void OnInitialize()
		{
			this._series = CreateSeries(Price);
		}

		protected override void OnCalculate(int index)
        {
            this.DiffSeries[index] = Math.Abs(this._series[index + 1] - this._series[index]);
            double highest = this.All.HHV(this._series, index, Period);
            double lowest = this.All.LLV(this._series, index, Period);
            double sum = this.All.Sum(this.DiffSeries, index, Period, false);
            // Example: a highest value of 13, a lowest of 11 and changes summing to 5 give 0.4. A
            // change sum of 0 makes this division give infinity, or NaN when the span is also 0.
            this.VHF[index] = Math.Abs(highest - lowest) / sum;
        }
	}
}
