/*
 * Base view model for the dialog that closes an open trading position by sending an opposite
 * trade. Assigning PositionInfo starts an asynchronous load of the instrument model. The load
 * subscribes the dialog to the instrument, applies any knockout level and selects the bid or offer
 * price to show. The user edits Amount, which the IDataErrorInfo indexer and CanSubmitCommand both
 * keep between the market's minimum size and MaxAmount. Submitting copies the amount into the
 * position, builds a reverse order that closes the ids from GetPositionsToClose and sends it
 * through the trading API, handing the result to OnCommandCompleted or OnSubmitError.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading.Tasks;
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using GALVENO.UI.Commands;
using GALVENO.UI.Core;
using GALVENO.UI.Interfaces;
using GALVENO.UI.ViewModels.Dialogs;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Performance.Counters;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Markets;
using SolnoTix.Services.Origins;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Server.Clients;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.Business.Notifications;
using SolnoTix.TerminalModule.Business.Queues.Requests;
using SolnoTix.TerminalModule.ViewModels.Dialogs.Trading;
using SolnoTix.TerminalModule.ViewModels.Dialogs.Trading.Interfaces;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using SolnoTix.TerminalModule.Views.Docking;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs.Positions
{
    public abstract class ClosePositionViewModelBase : DealerConfirmationViewModel, IDataErrorInfo, IClosePositionViewModel
    {
        internal const string QuestionKey = "ClosePosition_Question";
        internal const string HeaderKey = "ClosePosition_Header";

        internal const string AmountEmptyErrorKey = "MarketOrder_AmountEmpty_Error";
        internal const string AmountOutOfRangeKey = "OrderEntry_Amount_OutOfRange";

        /// <summary>
        /// Property names are resolved once from expressions, so change notifications and the
        /// validation indexer compare against the same strings.
        /// </summary>
        internal static readonly string MaxAmountPropertyName = PropertyName.For<ClosePositionViewModelBase>(p => p.MaxAmount);
        internal static readonly string AmountPropertyName = PropertyName.For<ClosePositionViewModelBase>(p => p.Amount);
        internal static readonly string PriceModelPropertyName = PropertyName.For<ClosePositionViewModelBase>(p => p.PriceModel);
        private readonly IDataFormatter _dataFormatter;
        private readonly IInstrumentService _instrumentService;
        private readonly ITradingApiService _tradingApiService;

        private IInstrumentViewModel _instrument;
        private PositionInfo _positionInfo;
        private decimal _maxAmount;
        /// <summary>
        /// Holds the first non-null value given to Amount and is never reset. IsAmountEnabled is
        /// judged from this value, not from later edits.
        /// </summary>
        private decimal? _initialAmount;
        private decimal? _amount;
        private PriceViewModel _priceModel;
        private bool _isClosed;

        protected IPerformanceService PerformanceService { get; }

        protected IPortfolioService PortfolioService { get; }

        protected IPriceProvider PriceProvider { get; }

        public PositionInfo PositionInfo
        {
            get
            {
                return _positionInfo;
            }
            // The setter does not wait for the instrument load it starts. AmountIncrement,
            // AmountFormatInfo, MinAmount and IsAmountEnabled read the instrument, so they need
            // that load to have finished.
            set
            {
                _positionInfo = value;
                InitializePriceModel(value);
            }
        }

        public override string Question
        {
            get { return GetString(QuestionKey, PositionInfo.TicketId); }
        }

        public override string Title
        {
            get { return GetString(HeaderKey, PositionInfo.TicketId); }
        }

        public decimal AmountIncrement
        {
            get { return _instrument.Market.AmountIncrement; }
        }

        public NumberFormatInfo AmountFormatInfo
        {
            get { return _dataFormatter.GetAmountEditFormat(_instrument.Market.ProductType); }
        }

        private decimal MinAmount
        {
            get { return _instrument.Market.DefaultMinSize; }
        }

        public decimal MaxAmount
        {
            get { return _maxAmount; }
            set { Set(ref _maxAmount, value, MaxAmountPropertyName); }
        }

        public decimal? Amount
        {
            get
            {
                return _amount;
            }
            set
            {
                // Assigning null leaves _initialAmount without a value, so the first non-null
                // amount is the one remembered.
                if (!_initialAmount.HasValue)
                {
                    _initialAmount = value;
                }
                // IsAmountEnabled is notified only when Set reports a change, while the submit
                // command is re-evaluated on every assignment.
                if (Set(ref _amount, value, AmountPropertyName))
                {
                    OnPropertyChanged(nameof(IsAmountEnabled));
                }
                SubmitCommand.RaiseCanExecuteChanged();
            }
        }

        public virtual bool IsAmountEnabled
        {
            get
            {
                // This is a lifted comparison, so with no initial amount the result is false. For
                // example, an initial amount of 5 against a default value of 1 enables editing,
                // while 0.5 disables it.
                return _initialAmount >= _instrument.Market.AmountDefaultValue;
            }
        }

        public PriceViewModel PriceModel
        {
            get { return _priceModel; }
            private set { Set(ref _priceModel, value, PriceModelPropertyName); }
        }

        public override ViewType ViewType
        {
            get
            {
                return TerminalDialogViews.ClosePosition;
            }
        }

        protected ClosePositionViewModelBase(
            IPriceProvider priceProvider,
            IDataFormatter dataFormatter,
            ILocalizationRegistry localizationRegistry,
            IPortfolioService portfolioService,
            IEventAggregator eventAggregator,
            ITerminalMessageVisitor terminalMessageVisitor,
            IDealerActionTracker actionTracker,
            IInstrumentService instrumentService,
            IPerformanceService performanceService,
            ITradingApiService tradingApiService,
            IMarketsService marketsService)
            : base(localizationRegistry, eventAggregator, terminalMessageVisitor, actionTracker, marketsService)
        {
            PriceProvider = priceProvider;
            _dataFormatter = dataFormatter;
            PortfolioService = portfolioService;
            _instrumentService = instrumentService;
            PerformanceService = performanceService;
            _tradingApiService = tradingApiService;
            DialogHeight = 180;
            DialogWidth = 400;
        }

        /// <summary>
        /// Marking the dialog closed lets a still-running InitializePriceModel return before it
        /// subscribes. If the instrument has already loaded, its subscription is dropped here.
        /// </summary>
        public override void OnClose()
        {
            base.OnClose();

            _isClosed = true;
            _instrument?.Unsubscribe(this);
        }

        protected override Task OnSubmitCommand()
        {
            // The same id starts the performance measurement and becomes the order id in
            // CreateReverseOrder.
            var requestId = Guid.NewGuid();
            PerformanceService.Start(PerformanceCounterType.TradingActions, TradingEventAction.ClosePosition, requestId);
            // The reverse order takes its quantity from PositionInfo.Amount, so the entered amount
            // is written there first. A null amount would become zero, but CanSubmitCommand blocks
            // submission without an amount.
            PositionInfo.Amount = Amount ?? decimal.Zero;
            SetExpectedResultCount(1);
            return ClosePosition(requestId);
        }

        protected override bool CanSubmitCommand()
        {
            if (!base.CanSubmitCommand())
                return false;

            if (!Amount.HasValue)
                return false;
            // Both bounds are inclusive: with a minimum of 1 and a maximum of 10, amounts 1 and 10
            // pass and 10.5 fails.
            return MinAmount <= Amount.Value && Amount.Value <= MaxAmount;
        }

        /// <summary>
        /// By default only the position's own order is closed; overrides can return more ids.
        /// </summary>
        protected virtual int[] GetPositionsToClose(PositionInfo position)
        {
            return new[] { position.OrderId };
        }

        protected async Task CreateTrade(NewTradeOrderRequestDTO order)
        {
            order.IsDmaMarket = _instrument.Market.IsDMA;

            try
            {
                // The price is read from the provider at submit time. A failure here, like a
                // failure of the trade call, goes to OnSubmitError instead of OnCommandCompleted.
                order.SetPrice(PriceProvider.GetPrice(order.MarketId));
                var response = await _tradingApiService.Trade(order);

                OnCommandCompleted(order, response);
            }
            catch (Exception e)
            {
                OnSubmitError(e);
            }
        }

        /// <summary>
        /// Unlike CreateTrade, the DMA response is recorded with the dealer action tracker rather
        /// than passed to OnCommandCompleted, and the order is sent without setting its price.
        /// </summary>
        protected async Task CreateDmaTrade(NewDmaOrderRequestDTO order)
        {
            try
            {
                var response = await _tradingApiService.NewDmaOrder(order);
                DealerActionTracker.AddDmaTradeResponse(response);
            }
            catch (Exception e)
            {
                OnSubmitError(e);
            }
        }

        protected virtual NewTradeOrderRequestDTO CreateReverseOrder(PositionInfo position, Guid requestId)
        {
            var order = new NewTradeOrderRequestDTO { AutoRollover = true };
            order.MarketId = position.MarketId;
            order.Quantity = position.Amount;
            order.OriginInfo = new OriginInfo(position.Origin, false);
            // Closing takes the opposite side: a buy position produces a sell order, and a sell
            // position a buy order, for the amount stored in the position.
            order.Direction = position.IsBuy ? OrderDirection.Sell : OrderDirection.Buy;
            order.Id = requestId;
            return order;
        }

        private Task ClosePosition(Guid requestId)
        {
            var order = CreateReverseOrder(PositionInfo, requestId);

            order.Close = GetPositionsToClose(PositionInfo);
            // Set again here so the order rolls over automatically even when an override of
            // CreateReverseOrder builds its order differently.
            order.AutoRollover = true;
            return CreateTrade(order);
        }

        private async void InitializePriceModel(PositionInfo value)
        {
            _instrument = await _instrumentService.GetModelAsync(value.MarketId);
            // The dialog may have closed while the instrument was loading; returning here keeps a
            // closed dialog from subscribing.
            if (_isClosed)
                return;
            _instrument.Subscribe(this);

            // The position's knockout level is applied to both the bid and offer models, so
            // whichever one is chosen below shows it.
            if (value.KnockoutLevel.HasValue)
            {
                _instrument.MarketPrice.BidModel.KnockoutLevel = value.KnockoutLevel.Value;
                _instrument.MarketPrice.OfferModel.KnockoutLevel = value.KnockoutLevel.Value;
            }

            // For knockout markets the side comes from the knockout direction: up uses the bid,
            // otherwise the offer. For other markets a buy position is shown at the bid, where it
            // would be sold, and a sell position at the offer.
            if (_instrument.Market.IsKnockout)
            {
                PriceModel = _instrument.Market.KnockoutInfo.IsUp() ?
                    _instrument.MarketPrice.BidModel :
                    _instrument.MarketPrice.OfferModel;
            }
            else
            {
                PriceModel = PositionInfo.IsBuy ?
                    _instrument.MarketPrice.BidModel :
                    _instrument.MarketPrice.OfferModel;
            }
        }

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                // Only Amount is validated, with the same inclusive range as CanSubmitCommand. An
                // empty amount and an out-of-range amount get separate localized messages, and an
                // empty string means no error.
                if (columnName == AmountPropertyName)
                {
                    if (!Amount.HasValue)
                        return LocalizationRegistry.CurrentProvider.GetString(AmountEmptyErrorKey, false);
                    if (Amount < MinAmount || Amount > MaxAmount)
                        return LocalizationRegistry.CurrentProvider.GetString(AmountOutOfRangeKey, false);
                }
                return string.Empty;
            }
        }

        string IDataErrorInfo.Error
        {
            get { return null; }
        }

        #region IClosePositionViewModel

        /// <summary>
        /// The explicit IClosePositionViewModel members below only forward to the inherited dialog
        /// members of the same name.
        /// </summary>
        string IClosePositionViewModel.ErrorTitleText
        {
            get { return ErrorTitleText; }
        }

        string IClosePositionViewModel.ErrorText
        {
            get { return ErrorText; }
            set { ErrorText = value; }
        }

        IDelegateCommand IClosePositionViewModel.CancelCommand
        {
            get { return CancelCommand; }
        }

        double IClosePositionViewModel.DialogMinHeight
        {
            get { return DialogMinHeight; }
            set { DialogMinHeight = value; }
        }

        bool IClosePositionViewModel.IsTopmost
        {
            get { return IsTopmost; }
            set { IsTopmost = value; }
        }

        System.Windows.WindowState IClosePositionViewModel.WindowState
        {
            get { return WindowState; }
            set { WindowState = value; }
        }

        AsyncCommand IClosePositionViewModel.SubmitCommand
        {
            get { return SubmitCommand; }
        }

        bool IClosePositionViewModel.TrackIsDirty
        {
            get { return TrackIsDirty; }
            set { TrackIsDirty = value; }
        }

        void IClosePositionViewModel.With(DialogViewModelAsspect aspect)
        {
            With(aspect);
        }

        IEnumerable<T> IClosePositionViewModel.GetChildRecursive<T>()
        {
            return GetChildRecursive<T>();
        }

        T IClosePositionViewModel.AddChild<T>(T child)
        {
            return AddChild(child);
        }

        #endregion
    }
}
