/*
 * Binds an open-positions row to trading commands and keeps it current as market data and prices
 * arrive. DataSource wires each command on the row, and each guard checks OrderCommands.CanDeal
 * first. SetData resolves the instrument when the market object changes, then calls BuildItems,
 * UpdateRow() and UpdateRow(price) in that order. UpdateRow(price) pushes the price to the
 * instrument and the child rows and refreshes command availability. MasterTradeDataSource keeps
 * one child DataRow per managed position, keyed by OrderId, and gives each child its own data
 * source fed with the parent's Market and Price.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using SolnoTix.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.ViewModels;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Portfolio.Positions;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.Business.Alerts;
using SolnoTix.TerminalModule.Business.Commands;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.Business.Storage.Settings;
using SolnoTix.TerminalModule.ViewModels.OrderCreation;

namespace SolnoTix.TerminalModule.ViewModels.Lists.OpenPositionsList.DataSources
{
    public abstract class DataSource : ViewModelBase, IDataSource
    {
        /// <summary>
        /// Localization resource keys. They are internal, so other types in the assembly can use
        /// them; no member of these two classes reads them.
        /// </summary>
        internal const string SellKey = "OpenPositions_BuySellColumn_Sell";
        internal const string BuyKey = "OpenPositions_BuySellColumn_Buy";

        internal const string ClosePositionForClosedMarketKey = "OpenPositions_ClosePositionForClosedMarket";
        internal const string ClosePositionForPhoneOnlyMarketKey = "OpenPositions_ClosePositionForPhoneOnlyMarket";

        internal const string AmalgamatedRejectedMessageKey = "DealerActionTracker_AmalgamatedRejectedMessage";

        private readonly IInstrumentService _instrumentService;
        /// <summary>
        /// Null until SetData first receives a market, so the buy and sell guards and handlers
        /// build MarketOrderParameters with a null instrument before then.
        /// </summary>
        private IInstrumentViewModel _instrument;
        protected IDataFormatter DataFormatter { get; }
        protected ITradingService TradingService { get; }
        protected IDataRow Row { get; }
        protected IOrderCommands OrderCommands { get; }
        protected ApiMarketInformationDTO Market { get; private set; }
        protected PriceDTO Price { get; private set; }

        protected DataSource(ILocalizationRegistry localizationRegistry, IDataFormatter dataFormatter, ITradingService tradingService, IDataRow row, IOrderCommands orderCommands, IInstrumentService instrumentService) : base(localizationRegistry)
        {
            Row = row;
            OrderCommands = orderCommands;
            _instrumentService = instrumentService;
            DataFormatter = dataFormatter;
            TradingService = tradingService;
            // Every predicate wired here returns false once CanDeal is false, so losing dealing
            // rights disables all row commands together.
            Row.ClosePositionCommand = new DelegateCommandEx(OnClosePositionCommand, CanClosePositionCommand);
            Row.CloseAllPositionsCommand = new DelegateCommandEx(OnCloseAllPositionsCommand, () => orderCommands.CanDeal);
            Row.CloseMarketPositionsCommand = new DelegateCommandEx(OnCloseMarketPositionsCommand, CanCloseCommandExecute);
            Row.CloseMarketBuyPositionsCommand = new DelegateCommandEx(OnCloseMarketBuyPositionsCommand, CanCloseMarketBuyPositionsCommand);
            Row.CloseMarketSellPositionsCommand = new DelegateCommandEx(OnCloseMarketSellPositionsCommand, CanCloseMarketSellPositionsCommand);
            Row.BuyMarketCommand = new DelegateCommandEx<Origin>(OnBuyMarketCommand, CanBuyMarketCommand);
            Row.SellMarketCommand = new DelegateCommandEx<Origin>(OnSellMarketCommand, CanSellMarketCommand);

            // Assigned last, after every command is in place, so the row's back-reference points
            // at a fully wired source.
            Row.DataSource = this;
        }

        protected virtual bool CanSellMarketCommand(Origin arg)
        {
            if (OrderCommands.CanDeal == false)
            {
                return false;
            }
            // The row command defers to the shared order command, so the row button follows the
            // same rules as the main sell action.
            return OrderCommands.SellMarketCommand.CanExecute(new MarketOrderParameters(_instrument, arg));
        }

        void OnSellMarketCommand(Origin origin)
        {
            OrderCommands.SellMarketCommand.Execute(new MarketOrderParameters(_instrument, origin));
        }

        protected virtual bool CanBuyMarketCommand(Origin arg)
        {
            if (OrderCommands.CanDeal == false)
            {
                return false;
            }
            return OrderCommands.BuyMarketCommand.CanExecute(new MarketOrderParameters(_instrument, arg));
        }

        void OnBuyMarketCommand(Origin origin)
        {
            OrderCommands.BuyMarketCommand.Execute(new MarketOrderParameters(_instrument, origin));
        }

        private void OnClosePositionCommand()
        {
            // When the row has no OrderId, it falls back to 0 through GetValueOrDefault. Close
            // requests are always tagged with Origin.OpenPositionsCloseButton.
            OrderCommands.ClosePositionCommand.Execute(new ClosePositionArgs(Row.OrderId.GetValueOrDefault(), Origin.OpenPositionsCloseButton));
        }

        private bool CanClosePositionCommand()
        {
            if (OrderCommands.CanDeal == false)
            {
                return false;
            }
            // Uses the same OrderId fallback and origin as the execute path, so CanExecute and
            // Execute are judged on identical arguments.
            return OrderCommands.ClosePositionCommand.CanExecute(new ClosePositionArgs(Row.OrderId.GetValueOrDefault(), Origin.OpenPositionsCloseButton));
        }

        private bool CanCloseMarketBuyPositionsCommand()
        {
            if (OrderCommands.CanDeal == false)
            {
                return false;
            }
            // Needs a known, non-knockout market whose row status is Normal before asking the
            // order command. For example, a knockout market stays disabled even when dealing is
            // allowed.
            return Market != null && !Market.IsKnockout && CanCloseCommandExecute() && OrderCommands.CloseMarketBuyPositionsCommand.CanExecute(Market.MarketId);
        }

        private bool CanCloseMarketSellPositionsCommand()
        {
            if (OrderCommands.CanDeal == false)
            {
                return false;
            }
            return Market != null && !Market.IsKnockout && CanCloseCommandExecute() && OrderCommands.CloseMarketSellPositionsCommand.CanExecute(Market.MarketId);
        }

        private bool CanCloseCommandExecute()
        {
            if (OrderCommands.CanDeal == false)
            {
                return false;
            }
            // Any status other than Normal blocks closing, including a null-derived default.
            return Row.MarketStatus == MarketStatusSummary.Normal;
        }

        private void OnCloseMarketPositionsCommand()
        {
            TradingService.CloseMarketPositions(Market.MarketId, Market.Name);
        }

        private void OnCloseMarketBuyPositionsCommand()
        {
            OrderCommands.CloseMarketBuyPositionsCommand.Execute(Market.MarketId);
        }

        private void OnCloseMarketSellPositionsCommand()
        {
            OrderCommands.CloseMarketSellPositionsCommand.Execute(Market.MarketId);
        }

        private void OnCloseAllPositionsCommand()
        {
            TradingService.CloseAllPositions();
        }

        /// <summary>
        /// Market is compared by reference, so a new DTO instance for the same market still
        /// triggers a fresh GetModel lookup. The same instance skips it.
        /// </summary>
        public void SetData(ApiMarketInformationDTO market, PriceDTO priceDto)
        {
            if (!ReferenceEquals(Market, market))
            {
                Market = market;
                _instrument = _instrumentService.GetModel(market);
            }

            // BuildItems runs before UpdateRow(priceDto) stores the new price, so children created
            // here see the previous Price (null on the first call). The UpdateRow(priceDto) pass
            // then refreshes them through Row.Items.
            BuildItems();
            UpdateRow();
            UpdateRow(priceDto);
        }

        internal abstract void BuildItems();
        public abstract void UpdateRow();

        public string FormatPrice(decimal value)
        {
            return DataFormatter.FormatPrice(value, Market);
        }

        public string FormatAmount(decimal value)
        {
            return DataFormatter.FormatAmount(value);
        }

        public void UpdateRow(PriceDTO price)
        {
            // A null price leaves Price, MarketStatus and command availability as they were.
            if (price == null)
            {
                return;
            }
            _instrument?.Update(price);
            // OfType skips any item that is not a DataRow instead of throwing.
            Row.Items.OfType<DataRow>()
                .ForEach(e => e.DataSource.UpdateRow(price));
            // Set before the CanExecuteChanged calls below so that the guards reading
            // Row.MarketStatus see the new status.
            Row.MarketStatus = price.StatusSummary;

            Row.ClosePositionCommand.RaiseCanExecuteChanged();
            Row.CloseMarketPositionsCommand.RaiseCanExecuteChanged();
            Row.CloseMarketBuyPositionsCommand.RaiseCanExecuteChanged();
            Row.CloseMarketSellPositionsCommand.RaiseCanExecuteChanged();
            // Both the shared order commands and the row commands are raised, because the row
            // predicates call the order commands' CanExecute.
            OrderCommands.BuyMarketCommand.RaiseCanExecuteChanged();
            OrderCommands.SellMarketCommand.RaiseCanExecuteChanged();
            Row.BuyMarketCommand.RaiseCanExecuteChanged();
            Row.SellMarketCommand.RaiseCanExecuteChanged();
            Row.ReversePositionCommand?.RaiseCanExecuteChanged();

            // Runs before Price is reassigned, so an override reading Price here still sees the
            // previous value. OnPriceChanged below sees the new one.
            UpdateCloseButtonToolTip();

            Price = price;

            OnPriceChanged();
        }

        protected abstract void OnPriceChanged();

        protected abstract void UpdateCloseButtonToolTip();

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            // A language change re-renders the row text through the parameterless overload. Price
            // and the commands are not touched.
            UpdateRow();
        }
    }

    public class MasterTradeDataSource : PositionDataSourceBase<OpenPosition>, IMasterTradeDataSource
    {
        private readonly IObjectFactory _openPositionListFactory;
        private IEnumerable<PositionAttachedOrderViewModel> _attachedOrders;

        public MasterTradeDataSource(
            ILocalizationRegistry localizationRegistry, 
            IDataFormatter dataFormatter, 
            ITradingService tradingService, 
            ITerminalSettingsService settingsService, 
            IDataRow row, 
            IOrderCommands orderCommands, 
            IInstrumentService instrumentService, 
            IAlertCommands alertCommands, 
            IObjectFactory openPositionListFactory, 
            IPortfolioService portfolioService) : base(localizationRegistry, dataFormatter, tradingService, settingsService, row, orderCommands, instrumentService, portfolioService)
        {
            _openPositionListFactory = openPositionListFactory;
            // The alert commands are attached only to master rows.
            Row.AlertCommands = alertCommands;
        }

        public override void SetData(ApiMarketInformationDTO market, OpenPosition position, PriceDTO priceDto)
        {
            // Stop orders come first, then limit orders. The query is deferred, so
            // CreateAttachedOrder runs again each time GetAttachedOrders' result is enumerated.
            _attachedOrders = position.StopOrders.Concat(position.LimitOrders)
                .Select(CreateAttachedOrder);

            base.SetData(market, position, priceDto);
        }

        internal override void BuildItems()
        {
            // Managed positions and existing rows are both keyed by OrderId. CreateModel and
            // UpdateModel are the callbacks for building and refreshing rows.
            Row.Items.Sync(Position.ManagedPositions,
                p => p.OrderId,
                p => ((DataRow) p).OrderId,
                CreateModel,
                UpdateModel
            );
        }

        private void UpdateModel(object model, ManagedPosition position)
        {
            // The hard casts assume every item in Row.Items is a DataRow whose source implements
            // IPositionDataSource.
            var dataRow = (DataRow) model;

            ((IPositionDataSource)dataRow.DataSource).SetData(Market, position, Price);
        }

        /// <summary>
        /// The child row carries the position's OrderId, which is the key BuildItems matches on.
        /// </summary>
        private DataRow CreateModel(ManagedPosition position)
        {
            var item = new DataRow(LocalizationRegistry, DataFormatter, position.OrderId);

            var dataSource = _openPositionListFactory.CreatePositionDataSource(item);

            // The child receives the parent's Market and its current Price rather than values of
            // its own.
            dataSource.SetData(Market, position, Price);

            return item;
        }

        protected override IEnumerable<PositionAttachedOrderViewModel> GetAttachedOrders()
        {
            return _attachedOrders;
        }

        protected override bool IsExpandable()
        {
            // A master row can be expanded only when it has at least one managed position.
            return Position.ManagedPositions.Any();
        }
        protected override void UpdateChildItems()
        {
            // Cast throws on any item that is not a DataRow, unlike the OfType filter in
            // UpdateRow. Each child is refreshed with the stored Price.
            Row.Items
                .Cast<DataRow>()
                .ForEach(e => e.DataSource.UpdateRow(Price));
        }
    }
}
