/*
 * Extends the chart bootstrapper to add terminal services to the per-chart container. Initialize
 * runs the base setup first, then registers the session manager, the session, the report builders
 * and the price-bar exporter. CreateTradeTextBuilder builds a terminal trade text builder from
 * base-class services plus the session and markets service held here.
 */
namespace SolnoTix.TerminalModule.Business
{
	using System.Diagnostics.CodeAnalysis;
	using SolnoTix.TerminalModule.Business.Services;
	using SolnoTix.Charts;
	using SolnoTix.Charts.Interfaces;
	using IxneDor.Interfaces;
	using SolnoTix.Services.DataObjects;
	using SolnoTix.Services.Interfaces;
	using IxneDor.Logging;
	using GALVENO.Services.Localization;
	using SolnoTix.Services.Markets;
	using SolnoTix.UI.Business.BarData.DataExporter;
	using SolnoTix.Services.Settings;

	public class TerminalChartBootstrapper : ChartBootstrapper
	{
		private ISessionManager _sessionManager;
		private ISession _session;
		private IMarketsService _marketsService;

		public TerminalChartBootstrapper(
			ISessionManager sessionManager,
			ISession session,
			IMarketsService marketsService)
		{
			_sessionManager = sessionManager;
			_session = session;
			_marketsService = marketsService;
		}

		public override IContainer Initialize(IChartView view, IInstrumentChartViewModel parentModel)
		{
			// Base initialization must run before Container is used. Its return value is ignored,
			// and the same Container is returned after the extra registrations.
			base.Initialize(view, parentModel);

			Container.RegisterInstance(_sessionManager);
			Container.RegisterInstance(_session);

			Container.Register<IReportHeaderBuilder, ReportHeaderBuilder>();
			Container.Register<IReportRowBuilder, ReportRowBuilder>();
			Container.Register<IReportBuilder, ReportBuilder>();
			Container.Register<IReportStrategyBuilder, ReportStrategyBuilder>();
			Container.Register<IPriceDataExporter, PriceBarDataExporter>();

			return Container;
		}

		protected override ITradeTextBuilder CreateTradeTextBuilder()
		{
			return new TerminalTradeTextBuilder(
				LocalizationRegistry,
				DataFormatterService,
				ModelTracker,
				_session,
				PeriodService,
				BarService,
				TickService,
				ChartTypeService,
				TemplateService,
				TimeService,
				ListItemFactory,
				_marketsService);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			// The held references are cleared only on explicit disposal, and only after the base
			// class has disposed.
			if (disposing)
			{
				_sessionManager = null;
				_session = null;
				_marketsService = null;
			}
		}
	}
}
