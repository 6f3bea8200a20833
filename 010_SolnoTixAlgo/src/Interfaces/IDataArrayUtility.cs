/*
 * Contract for two helpers that each return a double and take a defaultValue: one works from a
 * single previous value, the other from a series at an index.
 */
using IxneDor.Algo.Interfaces;
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Interfaces
{
    public interface IDataArrayUtility
    {
        double IsNaN(double previous, double defaultValue);

        double Prev(IDataSeries series, int index, double defaultValue);
    }
}
