/*
 * Creates the view model behind one kind of chart context menu, chosen by a
 * ContextMenuResourceType value. The constructor only stores thirteen injected services. Build
 * then hands each concrete view model just the subset of services it uses, and some kinds receive
 * none. Every call returns a new instance. TerminalContextMenuProvider keeps one result per
 * resource type and re-initialises it for each menu it opens.
 */
using System;
using IxneDor.Interfaces.Localization;
using SolnoTix.Interfaces;
using SolnoTix.Charts.Services.Indicators.Interfaces;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Portfolio;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu.ViewModels;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using SolnoTix.UI.Business.ChartTemplates;
using Prism.Events;


namespace SolnoTix.TerminalModule.ViewModels.InstrumentChart.ContextMenu
{
    public class ContextMenuViewModelFactory : IContextMenuViewModelFactory
    {
        private readonly ILocalizationRegistry _localizationRegistry;
        private readonly IDataFormatter _dataFormatter;
        private readonly IIndicatorCategorizer _indicatorCategorizer;
        private readonly IEventAggregator _eventAggregator;
        private readonly ITradingSystemCategorizer _tradingSystemCategorizer;
        private readonly IChartTemplateService _chartTemplateService;
        private readonly ITradingService _tradingService;
        private readonly IPortfolioService _portfolioService;
        private readonly IOrderCommands _orderCommands;
        private readonly IAlertCommands _alertCommands;
        private readonly IAlertService _alertService;
        private readonly ISession _session;
        private readonly IPropertyRegistry _propertyRegistry;

        /// <summary>
        /// No argument is checked here, so a null service is stored silently. It only surfaces when
        /// a view model built with it checks its arguments or uses it; AlertContextMenuViewModel,
        /// for example, throws ArgumentNullException at construction.
        /// </summary>
        public ContextMenuViewModelFactory(
            ILocalizationRegistry localizationRegistry,
            IDataFormatter dataFormatter,
            IIndicatorCategorizer indicatorCategorizer,
            IEventAggregator eventAggregator,
            ITradingSystemCategorizer tradingSystemCategorizer,
            IChartTemplateService chartTemplateService,
            ITradingService tradingService,
            IPortfolioService portfolioService,
            IOrderCommands orderCommands,
            IAlertCommands alertCommands,
            IAlertService alertService,
            ISession session,
            IPropertyRegistry propertyRegistry)
        {
            _localizationRegistry = localizationRegistry;
            _dataFormatter = dataFormatter;
            _indicatorCategorizer = indicatorCategorizer;
            _eventAggregator = eventAggregator;
            _tradingSystemCategorizer = tradingSystemCategorizer;
            _chartTemplateService = chartTemplateService;
            _tradingService = tradingService;
            _portfolioService = portfolioService;
            _orderCommands = orderCommands;
            _alertCommands = alertCommands;
            _alertService = alertService;
            _session = session;
            _propertyRegistry = propertyRegistry;
        }

        /// <summary>
        /// The switch maps one enum member to one view model class. A ContextMenuResourceType
        /// member added later also needs a XAML resource named after it with a "ContextMenu"
        /// suffix, which the provider looks up.
        /// </summary>
        public IContextMenuViewModel Build(ContextMenuResourceType type)
        {
            switch (type)
            {
                // The bar-frame variant additionally gets the trading-system categorizer and the
                // session, which the non-bar variant below does not receive.
                case ContextMenuResourceType.Default:
                    return new DefaultContextMenuViewModel(_localizationRegistry, _dataFormatter, _indicatorCategorizer, _eventAggregator, _tradingSystemCategorizer, _chartTemplateService, _session);
                case ContextMenuResourceType.DefaultNonBarFrame:
                    return new DefaultNonFrameContextMenuViewModel(_localizationRegistry, _dataFormatter, _indicatorCategorizer, _eventAggregator, _chartTemplateService);
                // Order, position and attached-order menus share the trading service and session.
                // Only the conditional-order and attached-order menus also read the property
                // registry.
                case ContextMenuResourceType.ConditionalOrder:
                    return new ConditionalOrderContextMenuViewModel(_tradingService, _portfolioService, _session, _propertyRegistry);
                case ContextMenuResourceType.Position:
                    return new PositionContextMenuViewModel(_tradingService, _portfolioService, _orderCommands, _session);
                case ContextMenuResourceType.AttachedOrder:
                    return new AttachedOrderContextMenuViewModel(_tradingService, _propertyRegistry, _session);
                case ContextMenuResourceType.IndicatorOrder:
                    return new IndicatorOrderContextMenuViewModel();
                case ContextMenuResourceType.Alert:
                    return new AlertContextMenuViewModel(_alertCommands, _alertService);
                case ContextMenuResourceType.TradingSystem:
                    return new TradingSystemContextMenuViewModel();
                case ContextMenuResourceType.Indicator:
                    return new IndicatorContextMenuViewModel();
                case ContextMenuResourceType.DrawingTool:
                    return new DrawingToolMenuViewModel(_localizationRegistry);
                case ContextMenuResourceType.TrendLine:
                    return new TrendLineContextMenuViewModel(_localizationRegistry);
                case ContextMenuResourceType.YRuler:
                    return new YRulerContextMenuViewModel();
                // Reached for values outside the enum, such as an integer cast to
                // ContextMenuResourceType, and also for any member without a case above.
                default:
                    throw new ArgumentOutOfRangeException("type", type, null);
            }
        }
    }
}
