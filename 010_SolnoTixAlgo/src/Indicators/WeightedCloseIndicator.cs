/*
 * Exposes the platform's weighted-close series as a plotted output, copying each bar's value
 * unchanged.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{

	[Indicator("Weighted Close", "{F76A5416-9A3C-4B66-A83D-18056749286D}",
		Format = "Weighted Close = %WeightedClose%",
		IsOverlay = false,
		Description = "Weighted Close is an average of each day’s open, high, low, and close, where more weight is placed on the close.")]
	public class WeightedCloseIndicator : Indicator
	{
		[Output("Weighted Close", Style = LineStyle.Solid, Color = OutputColor.Blue)]
		public IIndicatorDataSeries WeightedClose { get; set; }
		private IDataSeries _weightedClose;

		protected override void OnInitialize()
		{
			// All arithmetic happens in the series built for DataSeriesType.WeightedClose;
			// OnCalculate reads it at the same index it writes.
			_weightedClose = CreateSeries(DataSeriesType.WeightedClose);
			base.OnInitialize();
		}

		protected override void OnCalculate(int index)
		{
			WeightedClose[index] = _weightedClose[index];
		}
	}
}
