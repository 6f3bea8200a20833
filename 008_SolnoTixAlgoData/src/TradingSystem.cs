/*
 * Adds a Trading view of the shared utility object, which subclasses use for position counts.
 */
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Data
{
    public abstract class TradingSystem : Algorithm
    {
        public ITradingUtility Trading
        {
            get { return All; }
        }
    }
}
