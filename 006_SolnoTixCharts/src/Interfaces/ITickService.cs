/*
 * Holds the latest tick: SetLatestTick stores one and GetLatestTick returns it.
 */
using IxneDor.Algo.Interfaces;
using SolnoTix.Interfaces;

namespace SolnoTix.Charts.Interfaces
{
    public interface ITickService
    {
        void SetLatestTick(ITick tick);

        ITick GetLatestTick();
    }
}
