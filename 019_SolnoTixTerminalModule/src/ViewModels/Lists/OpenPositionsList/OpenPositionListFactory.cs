using System;
using IxneDor.Collections;
using IxneDor.Interfaces;
using GALVENO.Services;
using GALVENO.Services.Localization;
using SolnoTix.Interfaces;
using IxneDor.Interfaces.Localization;
using SolnoTix.Services.ApplicationState;
using SolnoTix.Services.ApplicationState.Enums;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Quotes;
using SolnoTix.TerminalModule.Business;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Business.Services;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.Business.Storage.Settings;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;
using SolnoTix.UI.Business.Extensibility;
using SolnoTix.UI.ViewModels;
using JetBrains.Annotations;
using Microsoft.Practices.Prism.Events;
using SolnoTix.TerminalModule.Business.Instruments;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList
{
    /// <summary>
    /// Builds open-position rows, their data sources and the row strategy, handing each the shared
    /// services injected here.
    /// </summary>
    internal class OpenPositionListFactory : IOpenPositionListFactory
    {
        private readonly ITerminalViewModelFactory _objectFactory;
        private readonly IAppInfoProvider _appInfoProvider;
        private readonly IOrderCommands _orderCommands;
        private readonly IPropertyRegistry _propertyRegistry;
        private readonly IInstrumentService _instrumentService;
        private readonly ITerminalSettingsService _settingsService;
        private readonly IOrderFormService _orderFormService;
        private readonly IDataFormatter _dataFormatter;
        private readonly ILocalizationRegistry _localizationRegistry;
        private readonly IPositionManipulator _positionManipulator;
        private readonly IPriceProvider _priceProvider;
        private readonly IMarketsService _marketsService;
        private readonly IAlertCommands _alertCommands;

        public OpenPositionListFactory(
            IOrderFormService orderFormService,
            IPositionManipulator positionManipulator,
            ILocalizationRegistry localizationRegistry,
            IDataFormatter dataFormatter,
            ITerminalSettingsService settingsService,
            ITerminalViewModelFactory objectFactory,
            IAppInfoProvider appInfoProvider,
            IOrderCommands orderCommands,
            IPropertyRegistry propertyRegistry,
            IInstrumentService instrumentService,
            IPriceProvider priceProvider,
            IMarketsService marketsService,
            [NotNull] IAlertCommands alertCommands)
        {
            // Order commands, property registry, instrument service, price provider and markets
            // service are not checked here; the price provider and markets service are checked
            // when a strategy is built.
            if (orderFormService == null)
            {
                throw new ArgumentNullException("orderFormService");
            }

            if (positionManipulator == null)
            {
                throw new ArgumentNullException("positionManipulator");
            }

            if (localizationRegistry == null)
            {
                throw new ArgumentNullException("localizationRegistry");
            }

            if (dataFormatter == null)
            {
                throw new ArgumentNullException("dataFormatter");
            }

            if (settingsService == null)
            {
                throw new ArgumentNullException("settingsService");
            }

            if (objectFactory == null)
            {
                throw new ArgumentNullException("objectFactory");
            }

            if (appInfoProvider == null)
            {
                throw new ArgumentNullException("appInfoProvider");
            }

            if (alertCommands == null)
            {
                throw new ArgumentNullException("alertCommands");
            }

            _orderFormService = orderFormService;
            _positionManipulator = positionManipulator;
            _localizationRegistry = localizationRegistry;
            _dataFormatter = dataFormatter;
            _settingsService = settingsService;
            _objectFactory = objectFactory;
            _appInfoProvider = appInfoProvider;
            _orderCommands = orderCommands;
            _propertyRegistry = propertyRegistry;
            _instrumentService = instrumentService;
            _priceProvider = priceProvider;
            _marketsService = marketsService;
            _alertCommands = alertCommands;
        }

        /// <summary>
        /// Rows get only the localization and formatting services; a data source is attached
        /// separately.
        /// </summary>
        public DataRow CreateDataRow(int rowId)
        {
            return new DataRow(_localizationRegistry, _dataFormatter, rowId);
        }

        /// <summary>
        /// Choose the strategy from two flags: ordinary account gives RowStrategy, or
        /// AmalgamateRowStrategy when amalgamated; trading-advisor account gives
        /// ManagedTradeRowStrategy, or MasterTradeRowStrategy when amalgamated.
        /// </summary>
        public IRowStrategy CreateRowStrategy(bool isTradingAdvisorAccount, bool isAmalgamate)
        {
            if (!isTradingAdvisorAccount)
            {
                if (!isAmalgamate)
                {
                    // Each strategy receives this factory so it can create rows and data sources
                    // itself.
                    return new RowStrategy(_priceProvider, _marketsService, this);
                }

                return new AmalgamateRowStrategy(_priceProvider, _marketsService, this);
            }

            if (!isAmalgamate)
            {
                return new ManagedTradeRowStrategy(_priceProvider, _marketsService, this);
            }

            return new MasterTradeRowStrategy(_priceProvider, _marketsService, this);
        }

        /// <summary>
        /// Unlike the market and master-trade sources, the position source receives no alert
        /// commands.
        /// </summary>
        public DataSources.PositionDataSource CreatePositionDataSource(DataRow row)
        {
            return new DataSources.PositionDataSource(
                _appInfoProvider, 
                _localizationRegistry, 
                _dataFormatter, 
                _objectFactory,
                _positionManipulator,
                _orderFormService, 
                _settingsService,
                row,
                _orderCommands,
                _propertyRegistry,
                _instrumentService);
        }

        public DataSources.MarketDataSource CreateMarketDataSource(DataRow row)
        {
            // The settings service and position manipulator come in the opposite order here from
            // the other two data sources; keep that order when changing arguments.
            return new DataSources.MarketDataSource(
                _appInfoProvider, 
                _localizationRegistry, 
                _dataFormatter, 
                _objectFactory,
                _settingsService,
                _positionManipulator,
                _orderFormService, 
                row,
                _orderCommands,
                _propertyRegistry,
                _instrumentService,
                _alertCommands);
        }

        public DataSources.MasterTradeDataSource CreateMasterTradeDataSource(DataRow row)
        {
            return new DataSources.MasterTradeDataSource(
                _appInfoProvider, 
                _localizationRegistry, 
                _dataFormatter, 
                _objectFactory,
                _positionManipulator,
                _orderFormService, 
                _settingsService,
                row,
                _orderCommands,
                _propertyRegistry,
                _instrumentService,
                _alertCommands);
        }
    }
}
