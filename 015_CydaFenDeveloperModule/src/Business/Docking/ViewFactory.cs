/*
 * Builds the developer studio's panels. The constructor stores the services that the view models
 * need and registers one creator per view type, and each creator returns a new view bound to a
 * newly constructed view model. The chart creator is the only one that calls the runner factories
 * and resolves extra services from the container, so each chart gets whatever those return at the
 * moment it is created. List view models, the data manager and the chart receive the docking
 * service; the editors, output and error list do not.
 */
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using SolnoTix.Interfaces;
using GALVENO.UI.Core;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.UI.Business;
using SolnoTix.UI.Business.ChartTemplates;
using SolnoTix.UI.Business.Docking;
using SolnoTix.UI.ViewModels.InstrumentChart;
using SolnoTix.UI.ViewModels.InstrumentChart.ChildModels;
using CydaFen.DeveloperModule.Business.CodeRepository;
using CydaFen.DeveloperModule.Business.Compilation;
using CydaFen.DeveloperModule.Business.PropertyRegistry;
using CydaFen.DeveloperModule.Business.QuoteStorage;
using CydaFen.DeveloperModule.ViewModels;
using CydaFen.DeveloperModule.ViewModels.InstrumentChart;
using CydaFen.DeveloperModule.Views;
using LightInject;
using Prism.Events;
using System;
using System.Windows.Controls;

namespace CydaFen.DeveloperModule.Business.Docking
{
    public class ViewFactory : ChartViewFactoryBase
    {
        private readonly ICodePackageCommands _codePackageCommands;
        /// <summary>
        /// These factories are invoked each time a chart view is created, not at construction, so
        /// the container is asked for fresh runners per chart.
        /// </summary>
        private readonly Func<ITradingSystemRunner> _factoryTradingSystemRunner;
        private readonly Func<IIndicatorRunner> _factoryIndicatorRunner;
        private readonly ICodePackageRepository _codePackageRepository;
        private readonly ILocalizationRegistry _localizationRegistry;
        private readonly IEventAggregator _eventAggregator;
        private readonly IPropertyRegistry _propertyRegistry;
        private readonly ITraderInteractionService _interactionService;
        private readonly ITradeDataProvider _tradeDataProvider;
        private readonly IListItemFactory _listItemFactory;
        private readonly IDataFormatter _dataFormatter;
        /// <summary>
        /// The compiler service, which is handed only to the chart view model.
        /// </summary>
        private readonly ICompilerService _remoteService;
        private readonly ICommonPropertyRegistry _commonPropertyRegistry;
        private readonly IChartTemplateService _chartTemplateService;
        /// <summary>
        /// Injected as IStudioDockingService. DockingService in turn takes its view factory as a
        /// Func, which defers its own lookup of this class until that Func is invoked.
        /// </summary>
        private readonly IStudioDockingService _dockingService;


        public ViewFactory(ILogger logger,
            ICodePackageRepository codePackageRepository,
            ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator,
            IPropertyRegistry propertyRegistry,
            ITraderInteractionService interactionService,
            IContainer container,
            ITradeDataProvider tradeDataProvider,
            IListItemFactory listItemFactory,
            IDataFormatter dataFormatter,
            ICompilerService remoteService,
            ICommonPropertyRegistry commonPropertyRegistry,
            IChartTemplateService chartTemplateService,
            IStudioDockingService dockingService,
            ICodePackageCommands codePackageCommands,
            Func<ITradingSystemRunner> factoryTradingSystemRunner,
            Func<IIndicatorRunner> factoryIndicatorRunner)
            : base(container, logger, eventAggregator, localizationRegistry)
        {
            _codePackageRepository = codePackageRepository;
            _localizationRegistry = localizationRegistry;
            _eventAggregator = eventAggregator;
            _propertyRegistry = propertyRegistry;
            _interactionService = interactionService;
            _tradeDataProvider = tradeDataProvider;
            _listItemFactory = listItemFactory;
            _dataFormatter = dataFormatter;
            _remoteService = remoteService;
            _commonPropertyRegistry = commonPropertyRegistry;
            _chartTemplateService = chartTemplateService;
            _dockingService = dockingService;
            _codePackageCommands = codePackageCommands;
            _factoryTradingSystemRunner = factoryTradingSystemRunner;
            _factoryIndicatorRunner = factoryIndicatorRunner;

            // Each view type maps to exactly one creator. CommonViews.Chart is registered here as
            // well, so charts in this module come out as DataChartView backed by
            // DataChartViewModel.
            Register(StudioViews.IndicatorEditor, CreateIndicatorEditorView);
            Register(StudioViews.IndicatorList, CreateIndicatorListView);
            Register(StudioViews.TradingSystemList, CreateTradingSystemListView);
            Register(StudioViews.TradingSystemEditor, CreateTradingSystemEditorView);
            Register(StudioViews.Output, CreateOutputView);
            Register(StudioViews.ErrorList, CreateErrorListView);
            Register(StudioViews.DataManager, CreateDataManagerView);
            Register(CommonViews.Chart, CreateDataChartView);
        }

        Control CreateDataChartView()
        {
            // Logger and Container come from the base class. The two runner factories are called
            // here, the printing and trading utility services are resolved from the container for
            // each chart, and the final argument is passed as null.
            return new DataChartView(new DataChartViewModel(_dataFormatter, _eventAggregator, _localizationRegistry, _interactionService, _listItemFactory, _tradeDataProvider, Logger, _codePackageRepository, _remoteService, _commonPropertyRegistry, _factoryTradingSystemRunner(), _factoryIndicatorRunner(), _dockingService, _chartTemplateService, Container.GetInstance<PrintingViewModel>(), Container.GetInstance<ITradingInfoUtilityService>(), Container.GetInstance<ITradingUtilityService>(), null));
        }

        Control CreateDataManagerView()
        {
            // Shares the same trade data provider instance that every chart view model receives.
            return new DataManagerView(new DataManagerViewModel(_tradeDataProvider, _localizationRegistry, _interactionService, _dockingService, _listItemFactory, Logger));
        }

        Control CreateErrorListView()
        {
            // The output and error list view models depend only on the event aggregator and
            // localization, so anything they show must reach them through aggregated events.
            return new ErrorListView(new ErrorListViewModel(_eventAggregator, _localizationRegistry));
        }

        Control CreateOutputView()
        {
            return new OutputView(new OutputViewModel(_eventAggregator, _localizationRegistry));
        }

        Control CreateTradingSystemEditorView()
        {
            // Editors receive the same repository, property registry and command set as the lists,
            // but no docking service or interaction service.
            return new TradingSystemEditorView(new TradingSystemEditorViewModel(_codePackageRepository, _localizationRegistry, _eventAggregator, _propertyRegistry, _codePackageCommands));
        }

        Control CreateTradingSystemListView()
        {
            // Both list views are built from identical arguments; only the view and view-model
            // classes differ.
            return new TradingSystemListView(new TradingSystemListViewModel(_codePackageRepository, _dockingService, _interactionService, _localizationRegistry, _eventAggregator, _propertyRegistry, _codePackageCommands));
        }

        Control CreateIndicatorListView()
        {
            return new IndicatorListView(new IndicatorListViewModel(_codePackageRepository, _dockingService, _interactionService, _localizationRegistry, _eventAggregator, _propertyRegistry, _codePackageCommands));
        }

        Control CreateIndicatorEditorView()
        {
            return new IndicatorEditorView(new IndicatorEditorViewModel(_codePackageRepository, _localizationRegistry, _eventAggregator, _propertyRegistry, _codePackageCommands));
        }
    }
}
