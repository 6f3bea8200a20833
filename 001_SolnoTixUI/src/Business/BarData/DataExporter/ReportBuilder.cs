/*
 * Builds an export report as a queued task. The worker thread's culture is set from the current
 * localization provider. The strategy is then told to prepare, given the header list and fed one
 * row per bar from endIndex down to startIndex, and finally told to save. The header and row
 * builders supply the content, while the strategy decides the output format.
 */
using System.Threading;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.Services.Execution;
using GALVENO.UI.Interfaces;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Queues;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Queues.Requests;
using SolnoTix.Services.Tasks;

namespace SolnoTix.UI.Business.BarData.DataExporter
{
	public class ReportBuilder : IReportBuilder
	{
		private readonly ILocalizationRegistry _localizationRegistry;
		private readonly ITaskQueue _taskQueue;
		private readonly ILogger _logger;
		private readonly IReportHeaderBuilder _headerBuilder;
		private readonly IReportRowBuilder _rowBuilder;

		public ReportBuilder(ILocalizationRegistry localizationRegistry, ITaskQueue taskQueue,
			ILogger logger, IReportHeaderBuilder headerBuilder, IReportRowBuilder rowBuilder)
		{
			_localizationRegistry = localizationRegistry;
			_taskQueue = taskQueue;
			_logger = logger;
			_headerBuilder = headerBuilder;
			_rowBuilder = rowBuilder;
		}

		public void BuildReport(IReportDataSource source, IReportStrategy strategy, int startIndex, int endIndex)
		{
			// Returns at once, because the report is only built when the queue runs the task, so
			// callers cannot assume it is saved when this returns.
			_taskQueue.Enqueue(new ActionTask(_logger, () => BuildReportInternal(source, strategy, startIndex, endIndex)), RequestPriority.Normal);
		}

		private void BuildReportInternal(IReportDataSource source, IReportStrategy strategy, int startIndex, int endIndex)
		{
			// Both cultures are set on the running thread so that date and number formatting
			// inside the strategy follows the selected language.
			System.Threading.Thread.CurrentThread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture = _localizationRegistry.CurrentProvider.Culture;

			strategy.PrepareReport();
			strategy.BuildHeader(_headerBuilder.GetHeaders(source, strategy.AddTriggerPrefix));

			// The loop runs backwards and includes both ends: with startIndex 0 and endIndex 2,
			// rows are built for bars 2, 1 and 0 in that order. Bars that the row builder cannot
			// read as price bars come back null and produce no row.
			for (var i = endIndex; i >= startIndex; i--)
			{
				var dataRow = _rowBuilder.GetReportDataRow(source, i);
				if (dataRow != null)
				{
					strategy.BuildRow(dataRow);
				}
			}

			strategy.SaveReport();
		}
	}
}
