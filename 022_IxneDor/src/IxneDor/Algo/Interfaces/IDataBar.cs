/*
 * Bar with a time point, its range and typed values read by GetValue.
 */
using SolnoTix.Algo;
using SolnoTix.Interfaces;

namespace IxneDor.Algo.Interfaces
{
    public interface IDataBar : IDatePoint
    {
        decimal Min { get; }
        decimal Max { get; }
        double GetValue(DataSeriesType type);
    }
}
