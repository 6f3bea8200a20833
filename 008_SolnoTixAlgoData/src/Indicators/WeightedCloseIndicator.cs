/*
 * Republishes the platform's weighted close series, one bar at a time, as a plotted output.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [Indicator("Weighted Close",
        "{F76A5416-9A3C-4B66-A83D-18056749286D}",
        Format = "Weighted Close = %WeightedClose%",
        IsOverlay = false,
        Description = "Weighted Close is an average of each day’s open, high, low, and close, where more weight is placed on the close.")]
    public class WeightedCloseIndicator : Indicator
    {
        private IDataSeries _weightedClose;

        [Output("Weighted Close", Style = LineStyle.Solid, Color = OutputColor.Blue)]
        public IIndicatorDataSeries WeightedClose { get; set; }

        protected override void OnInitialize()
        {
            _weightedClose = CreateSeries(DataSeriesType.WeightedClose);
            base.OnInitialize();
        }

        protected override void OnCalculate(int index)
        {
            // Copies the value for the current bar into the output so the chart and
            // %WeightedClose% can show it; the weighting itself comes from the series created in
            // OnInitialize.
            WeightedClose[index] = _weightedClose[index];
        }
    }
}
