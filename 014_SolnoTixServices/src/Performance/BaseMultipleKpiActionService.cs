/*
 * Times user actions by Guid ticket and reports each finished timing to the trading API. A
 * subclass calls StoreTicket to start a stopwatch under a new ticket. Stop reads the elapsed
 * milliseconds and posts them in a background task under the name mapped from the ticket's metric,
 * then removes the ticket. Abort only removes the ticket. Tickets are kept in a concurrent
 * dictionary shared by all three calls.
 */
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Server.Clients;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Threading.Tasks;

namespace SolnoTix.Services.Performance
{
    public abstract class BaseMultipleKpiActionService : IKpiMultipleServiceBase
    {
        private readonly ITradingApiService _tradingApi;
        private readonly ConcurrentDictionary<Guid, MetricData> _metricDataDictionary = new ConcurrentDictionary<Guid, MetricData>();
        /// <summary>
        /// A ticket's metric must have an entry here for Stop to name its report. The lookup
        /// happens inside the background task.
        /// </summary>
        private readonly Dictionary<KpiMetric, string> _metricNameDictionary = new Dictionary<KpiMetric, string>
        {
            { KpiMetric.DealTime, Constants.KpiMetricNames.DealTime },
            { KpiMetric.DealTicket, Constants.KpiMetricNames.DealTicket },
            { KpiMetric.Chart, Constants.KpiMetricNames.Chart },
        };

        protected BaseMultipleKpiActionService(ITradingApiService tradingApi)
        {
            _tradingApi = tradingApi;
        }

        public void Stop(Guid ticket)
        {
            // Unknown or already removed tickets return early, so a second Stop for the same
            // ticket sends nothing.
            if (!_metricDataDictionary.ContainsKey(ticket))
            {
                return;
            }

            if (_metricDataDictionary.TryGetValue(ticket, out var metricData))
            {
                var stopwatch = metricData.Stopwatch;
                stopwatch.Stop();
                var elapsedMiliseconds = stopwatch.ElapsedMilliseconds;
                // The elapsed value is captured before the task starts. The upload runs off the
                // caller's thread, so Stop does not wait for the API call.
                Task.Run(() => SendData(elapsedMiliseconds, _metricNameDictionary[metricData.KpiMetric]));
                Abort(ticket);
            }
        }
        public void Abort(Guid ticket)
        {
            if (_metricDataDictionary.ContainsKey(ticket))
            {
                // Discards the timing without sending anything; unknown tickets are ignored.
                _metricDataDictionary.TryRemove(ticket, out var metricData);
            }
        }
         
        protected void StoreTicket(Guid newGuid, KpiMetric metric)
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            // If the Guid is already present, TryAdd keeps the existing entry and the new
            // stopwatch is dropped.
            _metricDataDictionary.TryAdd(newGuid, new MetricData { Stopwatch = stopwatch, KpiMetric = metric });
        }

        private void SendData(long elapsedMiliseconds, string name)
        {
            // Each report holds one measurement: the metric name, the milliseconds unit, the
            // elapsed value as text (1250 becomes "1250") and the current UTC time.
            var dto = new KpiMeasuresRequestDTO
            {
                MetricName = name,
                MetricUnit = Constants.KpiMetricUnits.Milliseconds,
                MetricValue = elapsedMiliseconds.ToString(),
                TimeStampUTC = DateTime.UtcNow,
            };

            var entities = new ApiStatisticsPerformanceRequestDTO
            {
                ProfileEntry = new Collection<KpiMeasuresRequestDTO> { dto }
            };

            _tradingApi.SaveUserActionMetrics(entities);
        }

        /// <summary>
        /// Pairs a running stopwatch with the metric it was started for, so Stop can choose the
        /// report name.
        /// </summary>
        private class MetricData
        {
            public KpiMetric KpiMetric { get; set; }
            public Stopwatch Stopwatch { get; set; }
        }
    }
}
