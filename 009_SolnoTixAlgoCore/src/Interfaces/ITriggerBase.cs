/*
 * Common shape of trigger-linked items: the trigger data series and the name of the property it
 * comes from.
 */
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Algo.Core.Interfaces
{
    public interface ITriggerBase
    {
        ITriggerDataSeries Series { get; }

        string PropertyName { get; }
    }
}
