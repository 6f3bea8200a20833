/*
 * Republishes the platform's typical price series, one bar at a time, as a plotted output.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;
 
namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Typical Price",
        "{E60D4B4F-4859-4890-BE1D-001341A8BEF9}",
        Format = "Typical Price = %TypicalPrice%",
        IsOverlay = false,
        Description = "A Typical Price is simply an average of one period’s high, low and close values.")]
    public class TypicalPriceIndicator : Indicator
    {
        private IDataSeries _typicalPrice;

        [Output("Typical Price", Style = LineStyle.Solid, Color = OutputColor.Blue)]
        public IIndicatorDataSeries TypicalPrice { get; set; }

        protected override void OnInitialize()
        {
            _typicalPrice = CreateSeries(DataSeriesType.TypicalPrice);
            base.OnInitialize();
        }

        protected override void OnCalculate(int index)
        {
            // Copies the value for the current bar into the output so the chart and %TypicalPrice%
            // can show it; no arithmetic happens here.
            TypicalPrice[index] = _typicalPrice[index];
        }
    }
}
