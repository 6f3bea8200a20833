/*
 * Builds the pieces of one open-positions row: data rows, row strategies, the position, market and
 * master-trade data sources, and the stop and limit view models attached to a position. The
 * constructor stores twelve services, and each create method hands a subset of them to the object
 * it builds. The row strategies and the market and master-trade sources also receive the factory
 * itself, so they can call back into it. Which concrete type comes back depends on the current
 * session: whether it is a trading-advisor account, and whether the active client account is
 * NFA-enabled.
 */
using IxneDor.Interfaces.Localization;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Portfolio;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.Business.Storage.Settings;
using SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources;
using SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.Strategies;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList
{
    /// <summary>
    /// Creates objects for open positions i.e. orders, markets, rows etc
    /// </summary>
    internal class ObjectFactory : IObjectFactory
    {
        /// <summary>
        /// Apart from _session, whose flags choose the concrete types, these services are never
        /// called here; they are only passed on to the objects this factory creates.
        /// </summary>
        private readonly IPortfolioService _portfolioService;
        private readonly ISession _session;
        private readonly IOrderCommands _orderCommands;
        private readonly IInstrumentService _instrumentService;
        private readonly ITerminalSettingsService _settingsService;
        private readonly ITradingService _tradingService;
        private readonly IDataFormatter _dataFormatter;
        private readonly ILocalizationRegistry _localizationRegistry;
        private readonly IPriceProvider _priceProvider;
        private readonly IAlertCommands _alertCommands;
        private readonly ITradingCalculationsService _tradingCalculationsService;
        private readonly IPropertyRegistry _propertyRegistry;

        public ObjectFactory(ITradingService tradingService,
                             ILocalizationRegistry localizationRegistry,
                             IDataFormatter dataFormatter,
                             ITerminalSettingsService settingsService,
                             IOrderCommands orderCommands,
                             IInstrumentService instrumentService,
                             IPriceProvider priceProvider,
                             IAlertCommands alertCommands,
                             ISession session,
                             IPortfolioService portfolioService,
                             ITradingCalculationsService tradingCalculationsService,
                             IPropertyRegistry propertyRegistry)
        {
            _tradingService = tradingService;
            _localizationRegistry = localizationRegistry;
            _dataFormatter = dataFormatter;
            _settingsService = settingsService;
            _orderCommands = orderCommands;
            _instrumentService = instrumentService;
            _priceProvider = priceProvider;
            _alertCommands = alertCommands;
            _session = session;
            _portfolioService = portfolioService;
            _tradingCalculationsService = tradingCalculationsService;
            _propertyRegistry = propertyRegistry;
        }

        /// <summary>
        /// Both out values are always assigned, and either one is null when the if-done DTO carries
        /// no stop or no limit, because CreatePositionAttachedOrderModel returns null for a null
        /// leg.
        /// </summary>
        public void CreateAssociatedOrders(ApiIfDoneDTO dto, ApiMarketInformationDTO market, 
            out PositionAttachedOrderViewModel stopOrder, out PositionAttachedOrderViewModel limitOrder)
        {
            stopOrder = CreatePositionAttachedOrderModel(dto.Stop, market, isStop: true);
            limitOrder = CreatePositionAttachedOrderModel(dto.Limit, market, isStop: false);
        }

        /// <summary>
        /// Each call builds a new row for the given id; nothing is cached or reused.
        /// </summary>
        public IDataRow CreateDataRow(int rowId)
        {
            return new DataRow(_localizationRegistry, _dataFormatter, rowId);
        }

        /// <summary>
        /// Creates a row strategy
        /// </summary>
        /// <param name="isAmalgamate">If <c>true</c> then the position is an amalgamate position and so a special
        /// row strategy needs to be created</param>
        /// <returns>Row strategy</returns>
        public IRowStrategy CreateRowStrategy(bool isAmalgamate)
        {
            // Trading-advisor accounts get the master or managed strategies and all other accounts
            // get the amalgamate or plain ones; for example, an advisor account with isAmalgamate
            // true gets MasterTradeRowStrategy, and a non-advisor account with false gets
            // RowStrategy. The cast to IRowStrategy gives both branches of the conditional a
            // common type.
            if (_session.IsTradingAdvisorAccount)
            {
                return isAmalgamate ? new MasterTradeRowStrategy(_priceProvider, this) : 
                    (IRowStrategy)new ManagedTradeRowStrategy(_priceProvider, this);
            }

            return isAmalgamate ? new AmalgamateRowStrategy(_priceProvider, this) : 
                (IRowStrategy)new RowStrategy(_priceProvider, this);
        }

        public IPositionDataSource CreatePositionDataSource(IDataRow row, bool isAmalgamate = false)
        {
            // The single & does not short-circuit, so IsNfaEnabledClient is read even when
            // isAmalgamate is false; the associated-orders source is chosen only when both are
            // true.
            if (_session.ActiveClientAccount.IsNfaEnabledClient & isAmalgamate)
            {
                return new AssociatedOrdersAmalgamatedPositionDataSource(_localizationRegistry, _dataFormatter, _tradingService,
                                                     _settingsService, row, _orderCommands, _instrumentService, 
                                                     _portfolioService, _propertyRegistry);
            }
            // Every other case gets the plain source, including a non-amalgamated position for an
            // NFA client and an amalgamated position for a non-NFA client.
            return new PositionDataSource(_localizationRegistry, _dataFormatter, _tradingService,
                                          _settingsService, row, _orderCommands, _instrumentService, 
                                          _portfolioService, _propertyRegistry);
        }

        public IMarketDataSource CreateMarketDataSource(IDataRow row)
        {
            // Here the choice depends only on the NFA flag, not on amalgamation, and only the
            // associated-orders variant also receives the portfolio service.
            if (!_session.ActiveClientAccount.IsNfaEnabledClient)
            {
                return new MarketDataSource(_localizationRegistry, _dataFormatter, _tradingService, row, _orderCommands, 
                        _instrumentService, _alertCommands, this, _tradingCalculationsService, _propertyRegistry);
            }

            return new AssociatedOrdersMarketDataSource(_localizationRegistry, _dataFormatter, _tradingService, row, _orderCommands,
                    _instrumentService, _alertCommands, _portfolioService, this, _tradingCalculationsService, _propertyRegistry);
        }

        /// <summary>
        /// Built the same way for every account type; no session flag is checked.
        /// </summary>
        public IMasterTradeDataSource CreateMasterTradeDataSource(IDataRow row)
        {
            return new MasterTradeDataSource(_localizationRegistry, _dataFormatter, _tradingService, _settingsService, row, 
                _orderCommands, _instrumentService, _alertCommands, this, _portfolioService);
        }

        private PositionAttachedOrderViewModel CreatePositionAttachedOrderModel(ApiStopLimitOrderDTO dto, 
            ApiMarketInformationDTO market, bool isStop)
        {
            // A missing leg yields null rather than an empty view model, so callers of
            // CreateAssociatedOrders have to check each out value.
            if (dto == null)
            {
                return null;
            }
            var result = new PositionAttachedOrderViewModel(market, _dataFormatter, _localizationRegistry);
            // The direction passed is always Buy, whatever side the position is on, and isStop
            // tells the model whether it is the stop or the limit leg.
            result.Initialize(isStop, OrderDirection.Buy, dto.LastChangedDateTimeUTC, dto);
            return result;
        }
    }
}
