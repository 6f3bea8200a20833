/*
 * Holds the members that triggers and trends share: a data series and a property name.
 */
using SolnoTix.Algo.Interfaces;

namespace SolnoTix.Charts.Services.Indicators.Interfaces
{
    public interface ITriggerBase
    {
        ITriggerDataSeries Series { get; }
        string PropertyName { get; }
    }
}
