/*
 * Exposes the platform's median-price series as a plotted output, copying it bar by bar with no
 * further calculation.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
	
	[Indicator("Median Price", "{D41B285F-04FA-462F-9684-B61649D650A0}",
		Format = "Median Price = %MedianPrice%",
		IsOverlay = false,
		Description = "A Median Price is simply an average of one period’s high and low values.")]
	public class MedianPriceIndicator : Indicator
	{
		[Output("Median Price", Style = LineStyle.Solid, Color = OutputColor.Blue)]
		public IIndicatorDataSeries MedianPrice { get; set; }
		private IDataSeries _medianPrice;

		protected override void OnInitialize()
		{
			// The values come from the series the platform creates for DataSeriesType.MedianPrice;
			// this class does no arithmetic of its own.
			this._medianPrice = CreateSeries(DataSeriesType.MedianPrice);
			base.OnInitialize();
		}

		protected override void OnCalculate(int index)
		{
			MedianPrice[index] = _medianPrice[index];
		}
	}
}
