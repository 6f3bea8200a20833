/*
 * Disposable timer used in bar series tracking: it is initialized with callbacks, can stop,
 * restart and receive price ticks, and exposes an expected bar date.
 */
using System;
using System.Threading;
using SolnoTix.Services.Queues.Mappers.DataObjects;

namespace SolnoTix.UI.Business.BarData
{
    public delegate void LogAction(String message, params object[] args);

    public interface IBarSeriesTrackerTimer : IDisposable
    {
        void Stop();
        void Restart(bool barAdded);
        void OnTick(PriceDTO tick);
        void Init(TimerCallback onTimer, LogAction logAction);

        DateTime ExpectedBarDate { get; }
    }
}
