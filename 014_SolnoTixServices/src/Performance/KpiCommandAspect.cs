/*
 * Wraps command execution with KPI timing. The non-generic aspect starts a ticket in Before, stops
 * it in After and aborts it in Error, keeping the ticket in one field between these calls. The
 * generic aspect calls the parameterless Start and Stop of a service that times one action at a
 * time.
 */
using GALVENO.UI.Commands;
using SolnoTix.Services.Enums;
using System;
using IxneDor.Logging;

namespace SolnoTix.Services.Performance
{
    public class KpiCommandAspect : CommandAspectBase
    {
        /// <summary>
        /// Holds the ticket from the latest Before; After and Error act on whatever Guid is stored
        /// here.
        /// </summary>
        private Guid _guid;
        private KpiMetric _metricValue;
        private readonly Func<KpiMetric> _getMetricFunc;
        private readonly Func<bool> _canInvokeAspect;

        private IKpiMultipleTicketService KpiService { get; }
        private KpiMetric Metric
        {
            // When a metric function is given, it is called on every read, so the metric is
            // decided when Before runs. Otherwise the value fixed by the constructor is used.
            get => _getMetricFunc?.Invoke() ?? _metricValue; 
            set => _metricValue = value;
        }

        /// <summary>
        /// With no condition supplied, the aspect always times.
        /// </summary>
        private bool CanInvokeAspect => _canInvokeAspect?.Invoke() ?? true;

        public KpiCommandAspect(IKpiMultipleTicketService kpiService, ILogger logger, KpiMetric metric, Func<bool> canInvoke = null) : base(logger)
        {
            KpiService = kpiService;
            Metric = metric;
            _canInvokeAspect = canInvoke;
        }

        public KpiCommandAspect(IKpiMultipleTicketService kpiService, ILogger logger, Func<KpiMetric> getMetricFunc) : base(logger)
        {
            KpiService = kpiService;
            _getMetricFunc = getMetricFunc;
        }

        public override void Before(object parameter)
        {
            base.Before(parameter);
            if (CanInvokeAspect)
            {
                _guid = KpiService.Start(Metric);                
            }
        }

        public override void After(object parameter)
        {
            base.After(parameter);
            if (CanInvokeAspect)
            {
                KpiService.Stop(_guid);                
            }
        }

        /// <summary>
        /// Aborts without checking CanInvokeAspect. If no ticket was started,
        /// KpiMultipleTicketService does not know the Guid and ignores the Abort.
        /// </summary>
        public override void Error(object parameter)
        {
            base.Error(parameter);
            KpiService.Abort(_guid);
        }
    }

    /// <summary>
    /// Drives a single-timer service: Before starts it and After stops it.
    /// </summary>
    public class KpiCommandAspect<T> : CommandAspectBase where T : IKpiServiceBase
    {
        private T KpiService { get; }

        public KpiCommandAspect(T kpiService, ILogger logger) : base(logger)
        {
            KpiService = kpiService;
        }

        public override void Before(object parameter)
        {
            base.Before(parameter);
            KpiService.Start();
        }

        public override void After(object parameter)
        {
            base.After(parameter);
            KpiService.Stop();
        }
    }
}
