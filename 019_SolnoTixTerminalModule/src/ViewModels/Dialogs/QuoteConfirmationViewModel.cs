/*
 * Shows a dealer quote for a trade and lets the user accept it by resending the original request
 * with the quote id and adjusted prices. Initialize stores the request and the expected QuoteId
 * and loads the instrument. Quotes then arrive either as an argument, from QuotesCache, or through
 * CachedQuoteChangedEvent. OnQuoteReceived filters them by id and status. The first pending quote
 * fixes an expiry time and starts a countdown driven by LocalTimeChangedEvent. Displayed prices
 * are the quote's adjustments added to the live market price and are recomputed whenever that
 * price changes. Expiry, rejection, closure, cancel, submit and close each call
 * UnsubscribeFromEvents.
 */
using System;
using System.Threading.Tasks;
using IxneDor.Interfaces.Localization;
using IxneDor.Logging;
using GALVENO.Services.Time;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using GALVENO.UI.Interfaces;
using SolnoTix.Services;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Performance;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Quotes;
using SolnoTix.Services.Server.Clients;
using SolnoTix.TerminalModule.Business.Instruments;
using SolnoTix.TerminalModule.Business.Notifications;
using SolnoTix.TerminalModule.Business.Notifications.Messages;
using SolnoTix.TerminalModule.ViewModels.Helpers;
using SolnoTix.TerminalModule.Views.Docking;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Queues.Requests;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.Dialogs
{
    public class QuoteConfirmationViewModel : TradeDialogViewModel
    {
        private const string AwaitingQuoteMessageKey = "QuoteConfirmationView_AwaitingQuoteMessage";
        private const string TitleKey = "QuoteConfirmationView_Title";
        private const string SellButtonKey = "QuoteConfirmationView_SellButton";
        private const string BuyButtonKey = "QuoteConfirmationView_BuyButton";
        private const string CancelButtonKey = "QuoteConfirmationView_RejectButton";

        /// <summary>
        /// Shown once the quote has expired, in place of a negative remaining time.
        /// </summary>
        private static readonly TimeSpan ZeroDuration = new TimeSpan(0);

        private readonly ITradingApiService _tradingApiService;
        private readonly IKpiMultipleTicketService _kpiMultipleTicketService;
        private readonly QuotesCache _quotesCache;
        private readonly IDataFormatter _dataFormatter;
        private readonly IPriceProvider _priceProvider;
        private readonly ITimeService _dateTimeManager;
        private readonly IInstrumentService _instrumentService;
        /// <summary>
        /// Original trade request; its fields are copied into the trade sent on submit.
        /// </summary>
        private NewTradeOrderRequestDTO _request;
        private IInstrumentViewModel _instrument;
        private IMarketPrice _marketPrice;
        /// <summary>
        /// Adjusted offer and bid; both are sent with the trade, whatever the direction.
        /// </summary>
        private decimal _offerPrice;
        private decimal _bidPrice;
        private QuoteDTO _quote;
        private bool _isQuoteExpired;
        private bool _isQuoteInvalid;
        private bool _isWaitingForQuote;

        /// <summary>
        /// Given a reference to this dialog in the constructor and told on submit to expect one
        /// result.
        /// </summary>
        protected IDealerActionTracker ActionTracker { get; }

        public string AwaitingQuoteMessage
        {
            get { return LocalizationRegistry.CurrentProvider.GetString(AwaitingQuoteMessageKey); }
        }

        protected override string CancelTextKey
        {
            get { return CancelButtonKey; }
        }

        protected override string SubmitTextKey
        {
            get
            {
                // The submit label follows the trade direction: Buy shows the buy key, anything
                // else the sell key.
                return _request.Direction == OrderDirection.Buy
                    ? BuyButtonKey
                    : SellButtonKey;
            }
        }

        protected override string KeyTitle
        {
            get
            {
                return TitleKey;
            }
        }

        /// <summary>
        /// Set only by the first pending quote, and non-null is the first condition in
        /// CanSubmitCommand. Because it is private, it raises CanExecuteChanged but no property
        /// notification.
        /// </summary>
        private QuoteDTO Quote
        {
            get { return _quote; }
            set
            {
                _quote = value;
                SubmitCommand.RaiseCanExecuteChanged();
            }
        }

        private bool IsQuoteExpired
        {
            get { return _isQuoteExpired; }
            set
            {
                _isQuoteExpired = value;
                SubmitCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Set true on submit, which both blocks a second submit and stops the countdown.
        /// </summary>
        public bool IsQuoteInvalid
        {
            get { return _isQuoteInvalid; }
            set
            {
                _isQuoteInvalid = value;
                SubmitCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// True from Initialize until a pending quote is applied, if no quote was passed in.
        /// </summary>
        public bool IsWaitingForQuote
        {
            get { return _isWaitingForQuote; }
            set
            {
                Set(ref _isWaitingForQuote, value);
                SubmitCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Taken from the trade response in Initialize; any quote with another id is ignored.
        /// </summary>
        public int QuoteId { get; private set; }

        public string MarketName
        {
            get { return _instrument.Name; }
        }

        public PriceViewModel PriceModel { get; private set; }
        private decimal _offeredPrice;
        /// <summary>
        /// The side matching the direction; zero or negative disables submit.
        /// </summary>
        public decimal OfferedPrice
        {
            get { return _offeredPrice; }
            set
            {
                Set(ref _offeredPrice, value);
                // Formatted with the instrument's market, so the instrument must be loaded before
                // this setter runs.
                OfferedPriceValue = _dataFormatter.FormatPrice(value, _instrument.Market);
                SubmitCommand.RaiseCanExecuteChanged();
            }
        }
        private string _offeredPriceValue;
        public string OfferedPriceValue
        {
            get { return _offeredPriceValue; }
            private set { Set(ref _offeredPriceValue, value); }
        }

        public decimal Quantity { get { return _request.Quantity; } }
        /// <summary>
        /// Formatted once in Initialize from the request quantity.
        /// </summary>
        public string QuantityValue { get; private set; }

        /// <summary>
        /// Null until the first quote is applied; while null the countdown does nothing.
        /// </summary>
        private DateTime? ExpiryDate { get; set; }
        private TimeSpan _validFor;
        public TimeSpan ValidFor
        {
            get { return _validFor; }
            set
            {
                Set(ref _validFor, value);
                // Default TimeSpan text, for example 25 seconds shows as 00:00:25.
                ValidForValue = value.ToString();
                SubmitCommand.RaiseCanExecuteChanged();
            }
        }
        private string _validForValue;
        public string ValidForValue
        {
            get { return _validForValue; }
            private set { Set(ref _validForValue, value); }
        }

        private DateTime _requestDate;
        public DateTime RequestDate
        {
            get { return _requestDate; }
            set
            {
                Set(ref _requestDate, value);
                RequestDateValue = _dataFormatter.FormatDate(value); 
            }
        }
        private string _requestDateValue;
        public string RequestDateValue
        {
            get { return _requestDateValue; }
            private set { Set(ref _requestDateValue, value); }
        }

        public override GALVENO.UI.Core.ViewType ViewType
        {
            get { return TerminalDialogViews.QuoteConfirmation; }
        }

        public QuoteConfirmationViewModel(ITradingApiService tradingApiService,
            IDataFormatter dataFormatter, 
            IPriceProvider priceProvider, 
            IEventAggregator eventAggregator,   
            ILocalizationRegistry localizationRegistry,
            Business.Notifications.ITerminalMessageVisitor terminalMessageVisitor,
            ITimeService dateTimeManager,
            IInstrumentService instrumentService,
            IDealerActionTracker actionTracker,
            IKpiMultipleTicketService kpiMultipleTicketService, 
            QuotesCache quotesCache) : base(localizationRegistry, eventAggregator, terminalMessageVisitor)
        {
            _tradingApiService = tradingApiService;
            _dataFormatter = dataFormatter;
            _priceProvider = priceProvider;
            _dateTimeManager = dateTimeManager;
            _instrumentService = instrumentService;
            ActionTracker = actionTracker;
            _kpiMultipleTicketService = kpiMultipleTicketService;
            _quotesCache = quotesCache;
            ActionTracker.ParentDialog = this;
  
            // Subscribed on the UI thread so the handler can set bound properties directly.
            EventAggregator.GetEvent<CachedQuoteChangedEvent>().Subscribe(OnQuoteReceived, ThreadOption.UIThread);

            // Fixed width: minimum and maximum are both 350.
            DialogMaxWidth = 350;
            DialogMinWidth = 350;
        }

        /// <summary>
        /// async void, so callers cannot await it. Quote-dependent state is set before the
        /// instrument loads, while prices are set only after it loads.
        /// </summary>
        public async void Initialize(NewTradeOrderRequestDTO request, ApiTradeOrderResponseDTO response, QuoteDTO quote)
        {
            _request = request;
            QuoteId = response.Quote.QuoteId;
            // True when no quote was passed, so the awaiting message shows until one is applied.
            IsWaitingForQuote = quote == null;
            QuantityValue = _dataFormatter.FormatAmount(_request.Quantity);

            _instrument = await _instrumentService.GetModelAsync(request.MarketId);
            // If the instrument cannot be loaded, _marketPrice stays null. OnQuoteReceived then
            // never applies a quote, and submit stays disabled.
            if (_instrument == null)
            {
                return;
            }

            _instrument.Subscribe(this);
            _marketPrice = _instrument.MarketPrice;
            // A buyer pays the offer and a seller receives the bid, so the price shown follows the
            // direction.
            PriceModel = (_request.Direction == OrderDirection.Buy) ? _marketPrice.OfferModel : _marketPrice.BidModel;
           
            _marketPrice.PropertyChanged += OnPriceModelPropertyChanged;
            // Does nothing until a quote exists; it only matters for later price changes.
            UpdateMarketPrice();

            if (quote != null)
            {
                // A quote passed in is processed first. If the cache also holds this id, a second
                // pending copy is dropped by the Quote != null guard, but a closed or rejected
                // cached status still takes effect.
                OnQuoteReceived(quote);
            }

            //Case where we have an early response to the trade;
            if (_quotesCache.QuotesDictionary.ContainsKey(response.Quote.QuoteId))
            {
                var cachedQuote = _quotesCache.QuotesDictionary[response.Quote.QuoteId];
                OnQuoteReceived(cachedQuote.Quote);
            }
        }

        public override void OnClose()
        {
            base.OnClose();
            // Null-conditional because Initialize may have returned early or not yet finished
            // loading.
            _instrument?.Unsubscribe(this);
            UnsubscribeFromEvents();
        }

        /// <summary>
        /// Runs on each time tick after a quote is applied. It stops after submit or expiry, and
        /// remaining time is measured from _dateTimeManager.Now. For example, with expiry at
        /// 10:00:30 and now at 10:00:05.4, ValidFor becomes 00:00:24.
        /// </summary>
        private void OnLocalTimeChanged(DateTime localTime)
        {
            if (ExpiryDate == null)
            {
                return;
            }

            if (IsQuoteInvalid)
            {
                return;
            }

            if (IsQuoteExpired)
            {
                return;
            }

            DateTime now = _dateTimeManager.Now;
            IsQuoteExpired = now > ExpiryDate.Value;

            var span = ExpiryDate.Value - now;
            // Rebuilding from whole components drops fractional seconds, so the display counts in
            // whole seconds.
            ValidFor = IsQuoteExpired ? ZeroDuration : new TimeSpan(span.Days, span.Hours, span.Minutes, span.Seconds);

            if (!IsQuoteExpired)
            {
                return;
            }
            // Reached once per quote: the expired flag and the unsubscription stop further ticks.
            EventAggregator.SendQuoteExpiredNotification();
            ShowError(new QuoteExpiredMessage());
            UnsubscribeFromEvents();
        }

        /// <summary>
        /// The order of checks matters. Closed and rejected statuses are handled even after a quote
        /// has been accepted, while only the first pending quote is applied.
        /// </summary>
        private void OnQuoteReceived(QuoteDTO quote)
        {
            //Not our quote  - bail out
            if (quote.QuoteId != QuoteId)
            {
                return;
            }

            //Early rejected quote - process it
            if (quote.Status == QuoteStatus.Closed)
            {
                OnQuoteClosed();
                return;
            }

            //Early deleted quote - ignore it  - should never happen.
            if (quote.Status == QuoteStatus.Error)
            {
                return;
            }

            if (quote.Status == QuoteStatus.Rejected)
            {
                OnQuoteRejected(quote.ReasonId);
                return;
            }

            // Later pending updates for the same id are ignored; prices still follow the live
            // market through UpdateMarketPrice.
            if (Quote != null)
            {
                return;
            }

            if (quote.Status != QuoteStatus.Pending)
            {
                return;
            }

            // While the instrument loads there is no market price to adjust; Initialize takes the
            // quote from the cache once it has loaded.
            if (_marketPrice == null)
            {
                return;
            }

            Update(quote);
            IsWaitingForQuote = false;
            // The countdown subscription starts only once a quote has been applied.
            EventAggregator.GetEvent<GALVENO.Services.Time.LocalTimeChangedEvent>().Subscribe(OnLocalTimeChanged, ThreadOption.UIThread);
            OnInvalidateMeasure();
        }

        private void OnQuoteRejected(int reasonId)
        {
            // Unsubscribes before reporting, so no further quote or tick reaches a rejected
            // dialog.
            UnsubscribeFromEvents();
            EventAggregator.SendQuoteRejectedNotification(reasonId);
            ShowError(new QuoteRejectedMessage(reasonId));
        }

        private void OnQuoteClosed()
        {
            UnsubscribeFromEvents();
            // A closed status ends the dialog with a true result and no error.
            DialogResult = true;
        }

        protected override void OnCancelCommand()
        {
            base.OnCancelCommand();
            UnsubscribeFromEvents();
        }

        /// <summary>
        /// Builds a new request from the original, with the current price's AuditId, the accepted
        /// quote id and the adjusted bid and offer. Statuses other than Accepted and Pending, and
        /// any exception, go to OnSubmitError. The KPI ticket is stopped once Trade returns,
        /// whatever the status.
        /// </summary>
        protected async override Task OnSubmitCommand()
        {
            Guid ticket = _kpiMultipleTicketService.Start(KpiMetric.PlaceTrade);

            PriceDTO price = _priceProvider.GetPrice(_instrument.MarketId);

            var trade = new NewTradeOrderRequestDTO
            {
                AuditId = price.AuditId,
                MarketId = _request.MarketId,
                AutoRollover = _request.AutoRollover,
                Close = _request.Close,
                TradingAccountId = _request.TradingAccountId,
                IfDone = _request.IfDone,
                OriginInfo = _request.OriginInfo,
                QuoteId = Quote.QuoteId,
                Quantity = _request.Quantity,
                Direction = _request.Direction,
                BidPrice = _bidPrice,
                OfferPrice = _offerPrice,
                AllocationProfileId = _request.AllocationProfileId,
                PositionMethodId = _request.PositionMethodId,
                IsDmaMarket = _instrument.Market.IsDMA,
                Currency = _request.Currency,
            };

            ActionTracker.SetExpectedResultCount(1);
            UnsubscribeFromEvents();
            // Set before the await so a second click during the call is refused.
            IsQuoteInvalid = true;

            try
            {
                ApiTradeOrderResponseDTO response = await _tradingApiService.Trade(trade);

                ActionTracker.AddTradeResponse(trade, response);
                if (response.Status != InstructionStatus.Accepted &&
                    response.Status != InstructionStatus.Pending)
                {
                    OnSubmitError(response);
                }

                _kpiMultipleTicketService.Stop(ticket);
            }
            catch (Exception ex)
            {
                OnSubmitError(ex.ToErrorDTO());
            }
        }

        /// <summary>
        /// Reports to the action tracker before the base error handling runs.
        /// </summary>
        protected override void OnSubmitError(ErrorDTO errorDto)
        {
            ActionTracker.ProcessResult(true);
            base.OnSubmitError(errorDto);
        }

        /// <summary>
        /// Submit needs all of these: a quote has arrived, it has not expired, it has not already
        /// been submitted, and its price is above zero. Only then is the base check consulted.
        /// </summary>
        protected override bool CanSubmitCommand()
        {
            if (Quote == null)
            {
                return false;
            }

            if (IsQuoteExpired)
            {
                return false;
            }

            if (IsQuoteInvalid)
            {
                return false;
            }

            if (OfferedPrice <= 0)
            {
                return false;
            }

            return base.CanSubmitCommand();
        }

        /// <summary>
        /// Any property change on the market price triggers a full recomputation.
        /// </summary>
        protected void OnPriceModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            UpdateMarketPrice();
        }

        /// <summary>
        /// Repeated calls do nothing more: unsubscribing or removing an unattached handler has no
        /// effect. The null check covers an instrument that never loaded.
        /// </summary>
        private void UnsubscribeFromEvents()
        {
            EventAggregator.GetEvent<CachedQuoteChangedEvent>().Unsubscribe(OnQuoteReceived);
            EventAggregator.GetEvent<GALVENO.Services.Time.LocalTimeChangedEvent>().Unsubscribe(OnLocalTimeChanged);
            if (_marketPrice != null)
            {
                _marketPrice.PropertyChanged -= OnPriceModelPropertyChanged;
            }
        }

        /// <summary>
        /// Each call refreshes the quote and prices, but the expiry time is fixed on the first call
        /// only.
        /// </summary>
        private void Update(QuoteDTO quote)
        {
            Quote = quote;
            QuoteId = quote.QuoteId;
            RequestDate = quote.RequestDateTimeUTC;
            // For example, a market offer of 1.2000 with an OfferAdjust of 0.0005 gives 1.2005.
            UpdatePrices(quote.OfferAdjust + _marketPrice.Offer, quote.BidAdjust + _marketPrice.Bid);
            if (ExpiryDate != null)
            {
                return;
            }
            // A positive BreathTimeSecs wins, then the market's DefaultQuoteLength, then 0. With
            // 0, the first tick after now marks the quote as expired.
            var duration = quote.BreathTimeSecs > 0 ? quote.BreathTimeSecs : _instrument.Market.DefaultQuoteLength ?? 0;
            ExpiryDate = _dateTimeManager.Now.AddSeconds(duration);
        }

        private void UpdateMarketPrice()
        {
            if (Quote != null)
            {
                UpdatePrices(Quote.OfferAdjust + _marketPrice.Offer, Quote.BidAdjust + _marketPrice.Bid);
            }
        }

        private void UpdatePrices(decimal offer, decimal bid)
        {
            _offerPrice = offer;
            _bidPrice = bid;
            // Both sides are kept, but only the side matching the direction is displayed and
            // checked.
            OfferedPrice = (_request.Direction == OrderDirection.Buy) ? _offerPrice : _bidPrice;
        }
    }
}
