/*
 * Creates the two export strategies. A text strategy is given the trigger-prefix flag, which
 * ReportBuilder passes on to the header builder. An Excel strategy is given an amount and an
 * in-the-market flag. The interaction service, logger and dispatcher are injected here, so callers
 * supply only per-report options.
 */
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.Services;
using GALVENO.UI.Interfaces;

namespace SolnoTix.UI.Business.BarData.DataExporter
{
	public class ReportStrategyBuilder : IReportStrategyBuilder
	{
		private readonly ILogger _logger;
		private readonly IDispatcher _dispatcher;
		private readonly IInteractionService _interactionService;
		private readonly ILocalizationRegistry _localizationRegistry;

		public ReportStrategyBuilder(ILocalizationRegistry localizationRegistry,
			IInteractionService interactionService, ILogger logger, IDispatcher dispatcher)
		{
			_localizationRegistry = localizationRegistry;
			_interactionService = interactionService;
			_logger = logger;
			_dispatcher = dispatcher;
		}

		public IReportStrategy CreateTextReportStrategy(bool addTriggerPrefix)
		{
			return new TxtReportStrategy(_interactionService, _logger, _dispatcher)
			{
				AddTriggerPrefix = addTriggerPrefix
			};
		}

		public IReportStrategy CreateExcelReportStrategy(decimal amount, bool isNotAlwaysInTheMarket)
		{
			// Unlike the text strategy, this one also receives the localization registry, and its
			// AddTriggerPrefix is not set here.
			return new ExcelReportStrategy(_interactionService, _localizationRegistry, amount, _logger, _dispatcher, isNotAlwaysInTheMarket);
		}
	}
}
