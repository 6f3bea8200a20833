/*
 * Times a user action with a stopwatch and posts the elapsed milliseconds as one KPI measure
 * through the trading API. Start begins a fresh timing, Pause and Continue suspend and resume it
 * without losing time already counted, and Stop reads the total, resets and sends it. For example,
 * 120 ms running, a pause, then 30 ms more sends 150.
 */
using System;
using System.Diagnostics;
using SolnoTix.Services.DataObjects.Constants;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.Server.Clients;

namespace SolnoTix.Services.Performance
{
    public abstract class BaseKpiActionService : IKpiServiceBase
    {
        private readonly ITradingApiService _tradingApi;

        /// <summary>
        /// Sent as the metric name of every measure from Stop; derived classes assign it.
        /// </summary>
        protected string MetricName = string.Empty;

        protected BaseKpiActionService(ITradingApiService tradingApi)
        {
            _tradingApi = tradingApi;
        }

        private readonly Stopwatch _stopwatch = new Stopwatch();

        public void Start()
        {
            // Reset before Start so a restart discards earlier time instead of adding to it.
            _stopwatch.Reset();
            _stopwatch.Start();
        }

        public void Stop()
        {
            _stopwatch.Stop();
            var elapsedMilliseconds = _stopwatch.ElapsedMilliseconds;
            // Reset after reading so the next timing starts from zero even if it begins with
            // Continue.
            _stopwatch.Reset();
            SendData(elapsedMilliseconds, MetricName);
        }

        public void Pause()
        {
            // Stopwatch.Stop keeps the elapsed time, so Continue adds to it.
            _stopwatch.Stop();
        }

        public void Continue()
        {
            _stopwatch.Start();
        }

        private void SendData(long elapsedMilliseconds, string name)
        {
            // The timestamp is taken when the measure is sent, not when timing started.
            var measure = new KpiMeasuresRequestDTO
            {
                MetricName = name,
                MetricUnit = KpiMetricUnits.Milliseconds,
                MetricValue = elapsedMilliseconds.ToString(),
                TimeStampUTC = DateTime.UtcNow
            };
            var profileEntry = new ApiStatisticsPerformanceRequestDTO
            {
                ProfileEntry = new System.Collections.ObjectModel.Collection<KpiMeasuresRequestDTO>
                {
                    measure
                }
            };
            _tradingApi.SaveUserActionMetrics(profileEntry);
        }
    }
}
