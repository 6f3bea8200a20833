/*
 * Exposes a pivot-point calculator's results as read-only series. These are the pivot point, the
 * calculation-time trigger and its source series, the look-back period series and the series named
 * H, L, C and HSource.
 */
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data.Indicators
{
    public interface IPivotPointsCalculator
    {
        IIndicatorDataSeries PivotPoint { get; }

        IIndicatorDataSeries CalculationTimeSource { get; }
        
        ITriggerDataSeries CalculationTime { get; }
        
        IIndicatorDataSeries CalculateLookBackPeriods { get; }

        IIndicatorDataSeries LookBackPeriods { get; }
        
        IIndicatorDataSeries HSource { get; }
        
        IIndicatorDataSeries H { get; }
        
        IIndicatorDataSeries L { get; }

        IIndicatorDataSeries C { get; }
    }
}
