/*
 * Internal runnable, disposable contract that takes price ticks one at a time through Update and
 * hands out its bars through GetSeries.
 */
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using IxneDor.DateTimeManagement;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;
using SolnoTix.Services;
using SolnoTix.Services.Queues;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.UI.Business.BarData
{
    internal interface ISeriesTracker : IxneDor.Interfaces.IRunnable, System.IDisposable
    {
        void Update(PriceDTO tick);
        IDataBar[] GetSeries();
    }
}
