/*
 * Accumulates Williams' accumulation/distribution from high, low and close. On an up close a bar
 * contributes the close minus the true low, on a down close the close minus the true high, and
 * otherwise zero. Each contribution is added onto the previous bar's running total.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
	[Indicator("Williams’ Accumulation/Distribution", "{1DC41E96-4447-4DE0-A947-0B7556A947D3}",
		Format = "Williams Accumulation Distribution = %WilliamsAccumulationDistribution%",
		IsOverlay = false,
		Description = "The Accumulation/Distribution indicator shows a relationship of price and volume.")]
	public class WilliamsAccumulationDistributionIndicator : Indicator
	{
		[Output("Williams Accumulation Distribution", Style = LineStyle.Solid, Color = OutputColor.Blue)]
		public IIndicatorDataSeries WilliamsAccumulationDistribution { get; set; }

		private IDataSeries _highSeries;
		private IDataSeries _closeSeries;
		private IDataSeries _lowSeries;

		protected override void OnInitialize()
		{
			_highSeries = CreateSeries(DataSeriesType.High);
			_closeSeries = CreateSeries(DataSeriesType.Close);
			_lowSeries = CreateSeries(DataSeriesType.Low);
		}

		protected override void OnCalculate(int index)
		{
			// The last position has no preceding bar at index + 1, so it is left unwritten.
			if (index == this.WilliamsAccumulationDistribution.Count - 1)
				return;
			
			// The true high and true low stretch the bar's own range to include the previous
			// close.
			double trueH = this._closeSeries[index + 1];
			if (this._highSeries[index] > trueH) 
				trueH = this._highSeries[index];

			double trueL = this._closeSeries[index + 1];
			if (this._lowSeries[index] < trueL)
				trueL = this._lowSeries[index];

			double ad;
			// Example: a previous close of 10, high 12, low 9.5 and close 11 give a true low of
			// 9.5 and an ad of 1.5.
			if (this._closeSeries[index] > this._closeSeries[index + 1])
				ad = this._closeSeries[index] - trueL;
			else if (this._closeSeries[index] < this._closeSeries[index + 1])
				ad = this._closeSeries[index] - trueH;
			else
				ad = 0.0;

			// The running total is the previous bar's output, passed through All.IsNaN with 0.0,
			// plus this bar's ad.
			this.WilliamsAccumulationDistribution[index] = ad + All.IsNaN(this.WilliamsAccumulationDistribution[index + 1], 0.0);
		}
	}
}
