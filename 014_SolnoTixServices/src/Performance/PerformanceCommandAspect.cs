/*
 * Times a command through IPerformanceService. Before starts the counter, After stops it and Error
 * aborts it, each under the same counter type, category key and id. The key is read through a
 * function on every call. The fixed-key constructor wraps its key in a lambda, and the other
 * constructor lets the key be computed when the command runs.
 */
using IxneDor.Logging;
using GALVENO.UI.Commands;
using SolnoTix.Services.Performance.Counters;
using System;

namespace SolnoTix.Services.Performance
{
    public class PerformanceCommandAspect : CommandAspectBase
    {
        private readonly PerformanceCounterType _counterType;
        private readonly Func<object> _getCategoryKey;
        private readonly object _id;

        private IPerformanceService PerformanceService { get; }

        public PerformanceCommandAspect(IPerformanceService performanceService, ILogger logger, PerformanceCounterType counterType, object categoryKey, object id) : base(logger)
        {
            _counterType = counterType;
            // Wrapping the fixed key lets both constructors share the same Before, After and Error
            // code.
            _getCategoryKey = () => categoryKey;
            _id = id;
            PerformanceService = performanceService;
        }

        public PerformanceCommandAspect(IPerformanceService performanceService, ILogger logger, PerformanceCounterType counterType, Func<object> getCategoryKey, object id) : base(logger)
        {
            _counterType = counterType;
            _getCategoryKey = getCategoryKey;
            _id = id;
            PerformanceService = performanceService;
        }

        public override void Before(object parameter)
        {
            base.Before(parameter);
            // After and Error evaluate the key function again. They reach the started counter only
            // if the function returns the same key as it did here.
            PerformanceService.Start(_counterType, _getCategoryKey(), _id);
        }

        public override void After(object parameter)
        {
            base.After(parameter);
            PerformanceService.Stop(_counterType, _getCategoryKey(), _id);
        }

        public override void Error(object parameter)
        {
            base.Error(parameter);
            PerformanceService.Abort(_counterType, _getCategoryKey(), _id);
        }
    }
}
