/*
 * Exposes the platform's typical-price series as a plotted output, copying each bar's value
 * unchanged.
 */
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
{
	[Indicator("Typical Price", "{E60D4B4F-4859-4890-BE1D-001341A8BEF9}",
		Format = "Typical Price = %TypicalPrice%",
		IsOverlay = false,
		Description = "A Typical Price is simply an average of one period’s high, low and close values.")]
	public class TypicalPriceIndicator : Indicator
	{
		[Output("Typical Price", Style = LineStyle.Solid, Color = OutputColor.Blue)]
		public IIndicatorDataSeries TypicalPrice { get; set; }
		private IDataSeries _typicalPrice;

		protected override void OnInitialize()
		{
			_typicalPrice = CreateSeries(DataSeriesType.TypicalPrice);
			base.OnInitialize();
		}

		protected override void OnCalculate(int index)
		{
			// The values are computed by the series created for DataSeriesType.TypicalPrice;
			// nothing is recalculated here.
			TypicalPrice[index] = _typicalPrice[index];
		}
	}
}
