/*
 * Base for report writers driven by a report builder, holding the interaction service, logger and
 * dispatcher that subclasses use to show dialogs and messages. Subclasses implement the four
 * steps; the shown subclasses need PrepareReport before BuildHeader and BuildRow, and SaveReport
 * last.
 */
using System.Collections.Generic;
using IxneDor.Logging;
using GALVENO.Services;
using GALVENO.UI.Interfaces;

namespace SolnoTix.UI.Business.BarData.DataExporter
{
    public abstract class ReportStrategy : IReportStrategy
    {
        #region Protected Properties

        protected IInteractionService InteractionService { get; }

        protected ILogger Logger { get; }

        protected IDispatcher Dispatcher { get; }

        public bool AddTriggerPrefix { get; set; }

        #endregion

        protected ReportStrategy(IInteractionService interactionService, ILogger logger, IDispatcher dispatcher)
        {
            InteractionService = interactionService;
            Logger = logger;
            Dispatcher = dispatcher;
        }

        #region Public methods...
        public abstract void BuildHeader(IEnumerable<string> headers);

        public abstract void BuildRow(ReportDataRow row);

        public abstract void PrepareReport();

        public abstract void SaveReport();
        #endregion
    }
}
