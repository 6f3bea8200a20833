/*
 * Read-only contract for the series a pivot point calculator exposes. Every member is an indicator
 * series except CalculationTime, which is a trigger series. The contract declares getters only, so
 * callers can read but not reassign the references.
 */
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Indicators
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
