/*
 * Copies the platform's median price series into a plotted output, one bar at a time.
 */
using IxneDor.Algo;
using SolnoTix.Algo.Enums;
using SolnoTix.Algo.Attributes;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
	[IndicatorAttribute ("Median Price", "{D41B285F-04FA-462F-9684-B61649D650A0}", IsOverlay = false, Format = "Median Price = %MedianPrice%", 
				Description = "A Median Price is simply an average of one period’s high and low values.")]
	public class MedianPriceIndicator : Indicator
	{
		[Output("Median Price", Color=OutputColor.Blue, Style=LineStyle.Solid)]
		public IIndicatorDataSeries MedianPrice {get;set;}

		IDataSeries _medianPrice;

		protected override void OnInitialize ()
		{
			_medianPrice = CreateSeries(DataSeriesType.MedianPrice);

			// The base initialization runs after the source series has been created.
			base.OnInitialize ();
		}
		
		protected override void OnCalculate (int index)
		{
			// No calculation happens here. The output mirrors the source series so that it carries
			// the plot style from the Output attribute.
			MedianPrice[index] = _medianPrice[index];
		}		
	}
}
