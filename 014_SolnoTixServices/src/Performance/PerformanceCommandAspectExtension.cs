/*
 * Attaches performance timing to asynchronous commands and returns the same command for chaining.
 * The logger and the performance service come from the service locator on first use, then are
 * cached in static fields shared by all commands.
 */
using IxneDor;
using IxneDor.Logging;
using GALVENO.UI.Commands;
using SolnoTix.Services.Performance.Counters;
using System;

namespace SolnoTix.Services.Performance
{
    public static class PerformanceCommandAspectExtension
    {
        private static ILogger _logger;
        private static IPerformanceService _performanceService;

        private static ILogger Logger => _logger ?? (_logger = ServiceLocator.GetInstance<ILogger>());
        private static IPerformanceService PerformanceService => _performanceService ?? (_performanceService = ServiceLocator.GetInstance<IPerformanceService>());

        /// <summary>
        /// id defaults to null. If this call creates the category, PerformanceCategoryFactory
        /// therefore makes a single timer for it.
        /// </summary>
        public static T WithPerformance<T>(this T command, PerformanceCounterType counterType, object categoryKey, object id = null) where T : AsyncCommandBase
        {
            command.With(new PerformanceCommandAspect(PerformanceService, Logger, counterType, categoryKey, id));
            return command;
        }

        public static T WithPerformance<T>(this T command, PerformanceCounterType counterType, Func<object> getCategoryKey, object id = null) where T : AsyncCommandBase
        {
            command.With(new PerformanceCommandAspect(PerformanceService, Logger, counterType, getCategoryKey, id));
            return command;
        }
    }
}
