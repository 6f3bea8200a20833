/*
 * Adds KPI timing to commands in fluent style: each WithKpi overload attaches a new aspect and
 * returns the same command for chaining. The logger and the multiple-ticket service are resolved
 * from the service locator on first use. They are then cached in static fields, so every command
 * shares them.
 */
using IxneDor;
using IxneDor.Logging;
using GALVENO.UI.Interfaces;
using SolnoTix.Services.Enums;
using System;

namespace SolnoTix.Services.Performance
{
    public static class KpiCommandAspectExtension
    {
        private static ILogger _logger;
        private static IKpiMultipleTicketService _kpiService;

        /// <summary>
        /// Because the lookup is lazy, the service locator must be configured before the first
        /// WithKpi call.
        /// </summary>
        private static ILogger Logger => _logger ?? (_logger = ServiceLocator.GetInstance<ILogger>());
        private static IKpiMultipleTicketService KpiService => _kpiService ?? (_kpiService = ServiceLocator.GetInstance<IKpiMultipleTicketService>());


        public static T WithKpi<T>(this T command, KpiMetric metric) where T : ICommandBase
        {
            command.With(new KpiCommandAspect(KpiService, Logger, metric));
            return command;
        }

        public static T WithKpi<T>(this T command, Func<KpiMetric> getMetricFunc) where T : ICommandBase
        {
            command.With(new KpiCommandAspect(KpiService, Logger, getMetricFunc));
            return command;
        }

        public static T WithKpi<T>(this T command, KpiMetric metric, Func<bool> canInvoke) where T : ICommandBase
        {
            command.With(new KpiCommandAspect(KpiService, Logger, metric, canInvoke));
            return command;
        }

        /// <summary>
        /// With no metric given, the command is timed as a deal ticket.
        /// </summary>
        public static T WithKpi<T>(this T command) where T : ICommandBase
        {
            command.With(new KpiCommandAspect(KpiService, Logger, KpiMetric.DealTicket));
            return command;
        }

        /// <summary>
        /// Attaches the generic aspect, which drives the given single-timer service instead of the
        /// shared ticket service.
        /// </summary>
        public static T WithKpi<T>(this T command, IKpiServiceBase kpiService) where T : ICommandBase
        {
            command.With(new KpiCommandAspect<IKpiServiceBase>(kpiService, Logger));
            return command;
        }
    }
}
