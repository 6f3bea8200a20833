/*
 * Converts an array of data bars into a resulting array of bars.
 */
using IxneDor.Algo.Interfaces;

namespace SolnoTix.Charts.Interfaces
{
    public interface IBarConverter
    {
        IDataBar[] Convert( IDataBar[] bars );
    }
}
