/*
 * Builds Williams' accumulation/distribution as a running total, carrying the total from the bar
 * at index + 1, which the code treats as the preceding bar. OnInitialize creates the high, low and
 * close series. OnCalculate then compares each close with the previous close against a true high
 * and true low that stretch to cover that previous close.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;
using SolnoTix.Algo.Attributes;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Algo.Data.Indicators
{
    [IndicatorAttribute("Williams’ Accumulation/Distribution", "{1DC41E96-4447-4DE0-A947-0B7556A947D3}",
     Format = "Williams Accumulation Distribution = %WilliamsAccumulationDistribution%",
     IsOverlay = false,
     Description = "The Accumulation/Distribution indicator shows a relationship of price and volume.")]
    public class WilliamsAccumulationDistributionIndicator : Indicator
    {
        private IDataSeries _highSeries;
        private IDataSeries _closeSeries;
        private IDataSeries _lowSeries;

        [OutputAttribute("Williams Accumulation Distribution", Style = LineStyle.Solid, Color = OutputColor.White)]
        public IIndicatorDataSeries WilliamsAccumulationDistribution
        {
            get;
            set;
        }

        protected override void OnInitialize()
        {
            _highSeries = CreateSeries(DataSeriesType.High);
            _closeSeries = CreateSeries(DataSeriesType.Close);
            _lowSeries = CreateSeries(DataSeriesType.Low);
        }

        protected override void OnCalculate(int index)
        {
            // The bar at Count - 1 has no index + 1 neighbour, so it gets no value here.
            if (index == WilliamsAccumulationDistribution.Count - 1)
            {
                return;
            }

            // th becomes the larger of this bar's high and the previous close; tl below becomes
            // the smaller of this bar's low and the previous close.
            double th = _closeSeries[index + 1];
            
            if (_highSeries[index] > _closeSeries[index + 1])
            {
                th = _highSeries[index];
            }

            double tl = _closeSeries[index + 1];
            
            if (_lowSeries[index] < _closeSeries[index + 1])
            {
                tl = _lowSeries[index];
            }

            double ad = 0;

            // Example: previous close 10, high 11, low 9.5 and close 10.5 give th 11 and tl 9.5.
            // The close rose, so ad = 10.5 - 9.5 = 1. Equal closes leave ad at 0.
            if (_closeSeries[index] > _closeSeries[index + 1])
            {
                ad = (_closeSeries[index] - tl);
            }
            else if (_closeSeries[index] < _closeSeries[index + 1])
            {
                ad = (_closeSeries[index] - th);
            }

            // Adds this bar's ad to the prior bar's total, passing 0 to All.IsNaN as the
            // replacement for a NaN prior total.
            WilliamsAccumulationDistribution[index] = ad + All.IsNaN(WilliamsAccumulationDistribution[index + 1], 0);
        }
    }
}
