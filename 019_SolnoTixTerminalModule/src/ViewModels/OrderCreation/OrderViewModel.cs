/*
 * Abstract base for entry and stop order forms that adds a trigger price, applicability and expiry
 * date to SingleOrderViewModel. The OnPriceChanged and OnIsBuyChanged overrides recompute the
 * allowed trigger range through Calculator. OrderId picks the rule set: 0 uses the create rules,
 * and any other value uses the edit rules, which also read IsStop and IsBuy. The
 * Min/MaxTriggerPrice setters round the value and build a display string with a sign prefix.
 * Validation in the indexer and IsValid applies the same create/edit rules and asks for an expiry
 * date only while it is visible. CreateDto copies the form state into a request object that
 * subclasses send to the trading API.
 */
using System;
using System.Globalization;
using IxneDor.Algo.Interfaces;
using IxneDor.Core;
using IxneDor.Helpers;
using IxneDor.Monads;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.DataObjects.Requests;
using SolnoTix.Services.DataObjects.Responses;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.Services.Queues.Requests;
using SolnoTix.Services.Server.Clients;
using SolnoTix.Services.TradingAdvisor;
using SolnoTix.TerminalModule.Business.Analytics;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using GALVENO.UI;
using GALVENO.UI.Commands;
using GALVENO.UI.Interfaces;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    /// <summary>
    /// View model for Entry and Stop orders.
    /// </summary>
    public abstract class OrderViewModel : SingleOrderViewModel, IOrderFormSettingsDepended
    {
        /// <summary>
        /// Localisation keys passed to GetString for the messages the indexer returns when
        /// validation fails.
        /// </summary>
        internal const string EmptyRateErrorKey = "MarketOrder_AttachedOrder_RateEmpty_Error";
        internal const string ExpiryDateErrorKey = "DateTimePicker_EmptyDate_Message";
        internal const string IncorrectPriceErrorKey = "OrderEntry_Rate_OutOfRange";

        #region Private Fields

        /// <summary>
        /// Only the SelectedApplicability setter writes this flag; it is true exactly when
        /// GoodTillDate is chosen.
        /// </summary>
        private bool _isExpiryDateRequired;
        /// <summary>
        /// Zero means a new order. Any other value switches the trigger range and the validity
        /// checks to the edit rules.
        /// </summary>
        private Int32 _orderId;
        private OrderApplicability _selectedApplicability;
        private DateTime? _expiryDate;
        private Decimal? _minTriggerPrice;
        /// <summary>
        /// Read-only display texts built from the rounded prices; null whenever the matching price
        /// is null.
        /// </summary>
        private String _minTriggerPriceValue;
        private Decimal? _maxTriggerPrice;
        private String _maxTriggerPriceValue;
        private Boolean _isHedgeEnabled;

        #endregion

        #region Properties

        /// <summary>
        /// Is the applicability combo box visible
        /// </summary>
        public Boolean IsApplicabilityVisible { get; set; }

        /// <summary>
        /// Is the Expiry Date Visible. Control will be hidden in UI level.
        /// </summary>
        public Boolean IsExpiryDateVisible
        {
            // Both conditions must hold. A form whose applicability combo is hidden never shows or
            // requires an expiry date, and CreateDto sends a null expiry for it.
            get { return IsApplicabilityVisible && IsExpiryDateRequired; }
        }

        /// <summary>
        /// Indicates that Expiry date should be shown
        /// </summary>
        public Boolean IsExpiryDateRequired
        {
            get { return _isExpiryDateRequired; }
        }

        /// <summary>
        /// Order Identifier
        /// </summary>
        public int OrderId
        {
            get { return _orderId; }
            set { Set(ref _orderId, value); }
        }

        /// <summary>
        /// Number format for price
        /// </summary>
        public NumberFormatInfo TriggerPriceFormat
        {
            // Format and increment both follow Market.PriceDecimalPlaces, so the editor's
            // precision matches the displayed trigger ranges.
            get { return SolnoTix.DataFormatter.GetNumberFormat(Market.PriceDecimalPlaces); }
        }

        /// <summary>
        /// Provides price increment
        /// </summary>
        public Decimal TriggerPriceIncrement
        {
            get { return PipsHelper.ToPipSize(Market.PriceDecimalPlaces); }
        }

        /// <summary>
        /// Custom Logic On Selected Applicability
        /// </summary>
        public OrderApplicability SelectedApplicability
        {
            get { return _selectedApplicability; }
            set
            {
                // The expiry flag is updated before the applicability field. Validation triggered
                // from OnSelectedApplicabilityChanged therefore already sees whether a date is
                // needed.
                if (SetProperty(ref _isExpiryDateRequired, value == OrderApplicability.GoodTillDate, null, nameof(IsExpiryDateRequired)))
                {
                    // ExpiryDate is re-announced so the binding asks the indexer again for its
                    // error while the field appears or disappears.
                    OnPropertyChanged("ExpiryDate", "IsExpiryDateVisible");
                }
                Set(ref _selectedApplicability, value, OnSelectedApplicabilityChanged);
                // Raised on every assignment, even when the value is unchanged;
                // PendingOcoOrderViewModel listens to it to copy the choice onto the OCO leg.
                this.Raise(IsSelectedApplicabilityChanged);
            }
        }

        /// <summary>
        /// Cache list of available applicabilities.
        /// </summary>
        public ItemModel<OrderApplicability>[] Applicabilities { get; private set; }

        /// <summary>
        /// Expiry Date
        /// </summary>
        public DateTime? ExpiryDate
        {
            get { return _expiryDate; }
            // The callback lets IsValid be re-evaluated whenever the date is set or cleared.
            set { Set(ref _expiryDate, value, RaiseValidityChanged); }
        }

        /// <summary>
        /// Min trigger price for quote
        /// </summary>
        public Decimal? MinTriggerPrice
        {
            get { return _minTriggerPrice; }
            set
            {
                // Rounding happens before storing, so the numeric value and its display text
                // describe the same price.
                Decimal? roundedValue = RoundPrice(value);
                Set(ref _minTriggerPrice, roundedValue);
                // The text is MinPriceSign followed by the formatted price, for example " <= "
                // plus the price. A null price clears the text.
                String newValue = roundedValue.HasValue ? MinPriceSign + DataFormatter.FormatPrice(roundedValue.Value, Market.PriceDecimalPlaces, false) : null;
                if (Set(ref _minTriggerPriceValue, newValue))
                {
                    // Notified by name because MinTriggerPriceValue has no setter of its own that
                    // could raise the change.
                    OnPropertyChanged("MinTriggerPriceValue");
                }
            }
        }
        /// <summary>
        /// Value for MinTriggerPrice
        /// </summary>
        public String MinTriggerPriceValue
        {
            get { return _minTriggerPriceValue; }
        }

        /// <summary>
        /// Max trigger price for quote
        /// </summary>
        public Decimal? MaxTriggerPrice
        {
            get { return _maxTriggerPrice; }
            set
            {
                Decimal? roundedValue = RoundPrice(value);
                Set(ref _maxTriggerPrice, roundedValue);
                // Same pattern as MinTriggerPrice, but with the " >= " prefix from MaxPriceSign.
                String newValue = roundedValue.HasValue ? MaxPriceSign + DataFormatter.FormatPrice(roundedValue.Value, Market.PriceDecimalPlaces, false) : null;
                if (Set(ref _maxTriggerPriceValue, newValue))
                {
                    OnPropertyChanged("MaxTriggerPriceValue");
                }
            }
        }
        /// <summary>
        /// Value for MaxTriggerPrice
        /// </summary>
        public String MaxTriggerPriceValue
        {
            get { return _maxTriggerPriceValue; }
        }

        /// <summary>
        /// Indicates that order must be processed as stop limit
        /// </summary>
        protected Boolean IsStop { get; set; }

        /// <summary>
        /// Check whether trigger price is valid
        /// </summary>
        private Boolean IsTriggerPriceValid
        {
            get
            {
                // A missing, zero or negative price, or a missing quote, always counts as invalid.
                if (this.TriggerPrice.HasValue && this.TriggerPrice.Value > 0 && Quote != null)
                {
                    // New orders are checked with the create rule. Existing ones use the edit
                    // rule, which also depends on stop/limit type and direction.
                    return (OrderId == 0
                        ? Calculator.IsPriceValidOnCreate(Market, Quote, TriggerPrice.Value)
                        : Calculator.IsPriceValidOnEdit(Market, Quote, IsStop, IsBuy, TriggerPrice.Value));
                }

                return false;
            }
        }

        /// <summary>
        /// Check whether expiryDate is valid for applicability.
        /// </summary>
        private Boolean IsExpiryDateValid
        {
            // Always valid while the field is hidden. When it is visible, any non-null date
            // passes, because no comparison with the current time is made here.
            get { return !IsExpiryDateVisible || ExpiryDate != null; }
        }

        /// <summary>
        /// Is hedging enabled for user's account and product.
        /// </summary>
        public Boolean IsHedgeEnabled
        {
            get { return _isHedgeEnabled; }
            set { Set(ref _isHedgeEnabled, value); }
        }

        /// <summary>
        /// Is auto rollover enabled for the order.
        /// </summary>
        public Boolean IsAutoRolloverEnabled
        {
            // Falls back to false when no property registry is available.
            get { return PropertyRegistry?.Properties.GlobalSettings.MarketSettings.AutoRollover ?? false; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Event indicates that order applicability is changed
        /// </summary>
        public event EventHandler IsSelectedApplicabilityChanged;

        #endregion
        
        #region Protected Properties

        protected virtual String MaxPriceSign
        {
            get { return " >= "; }
        }

        protected virtual String MinPriceSign
        {
            get { return " <= "; }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Command that sets trigger price equal to min trigger price
        /// </summary>
        public IDelegateCommand SetMinTriggerPriceCommand { get; private set; }

        /// <summary>
        /// Command that sets trigger price equal to max trigger price
        /// </summary>
        public IDelegateCommand SetMaxTriggerPriceCommand { get; private set; }

        #endregion

        protected OrderViewModel(ApiMarketInformationDTO market,
            ITradingApiService tradingApiService,
            IDataFormatter dataFormatter,
            IEventAggregator eventAggregator,
            ITraderLocalizationRegistry localizationRegistry,
            IPropertyRegistry propertyRegistry,
            OrderFormSettings orderFormSettings,
            IAttachedOrdersFactory attachedOrdersFactory,
            PriceDTO quote,
            Boolean isBuy) : base(market, tradingApiService, dataFormatter, eventAggregator, localizationRegistry, propertyRegistry, orderFormSettings, attachedOrdersFactory, quote, isBuy)
        {
            Applicabilities = GetApplicabilities();
            // Set after Applicabilities is filled so the default GoodTillCancelled matches an item
            // in the list; this also initialises the expiry-required flag.
            SelectedApplicability = OrderApplicability.GoodTillCancelled;

            // The commands copy whatever the current limit is; if that limit is null, TriggerPrice
            // is cleared.
            this.SetMaxTriggerPriceCommand = new DelegateCommandEx(() => TriggerPrice = MaxTriggerPrice);
            this.SetMinTriggerPriceCommand = new DelegateCommandEx(() => TriggerPrice = MinTriggerPrice);
        }

        #region Protected Methods

        /// <summary>
        /// On Order Applicability Changed Logic
        /// </summary>
        protected virtual void OnSelectedApplicabilityChanged()
        {
            // Applicability decides whether an expiry date is required, so overall validity must
            // be re-evaluated.
            RaiseValidityChanged();
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);

            // The item labels were localised when they were built, so they are rebuilt. The
            // selection is an enum value and still matches. TriggerPrice and ExpiryDate are
            // announced so their error messages are fetched again in the new language.
            this.Applicabilities = GetApplicabilities();
            this.OnPropertyChanged(
                nameof(this.Applicabilities),
                nameof(this.SelectedApplicability),
                nameof(this.TriggerPrice),
                nameof(this.ExpiryDate));
        }

        /// <summary>
        /// Gets validation of the specified property
        /// </summary>
        public override String this[String columnName]
        {
            get
            {
                // A missing price reports the empty-rate message first; only a present price is
                // range-checked. Any other column falls through to the ExpiryDate check and then
                // to base.
                if (columnName == "TriggerPrice")
                {
                    if (!TriggerPrice.HasValue)
                    {
                        return GetString(EmptyRateErrorKey);
                    }

                    if (!IsTriggerPriceValid)
                    {
                        return GetString(IncorrectPriceErrorKey);
                    }
                }

                if (columnName == "ExpiryDate" && !IsExpiryDateValid)
                {
                    return GetString(ExpiryDateErrorKey);
                }

                return base[columnName];
            }
        }

        /// <summary>
        /// Controls whether the view model is valid
        /// </summary>
        public override Boolean IsValid
        {
            // Combines base validity with the trigger range and expiry checks, so a missing price
            // or missing required date blocks the form.
            get { return base.IsValid && IsTriggerPriceValid && IsExpiryDateValid; }
        }

        protected override void OnPriceChanged()
        {
            base.OnPriceChanged();
            // A new quote moves the allowed trigger range, so the limits and their texts are
            // recomputed.
            SetMinMaxTriggerPrice();
        }

        protected override void OnIsBuyChanged()
        {
            base.OnIsBuyChanged();
            // The allowed range depends on direction, so it is recomputed when the side changes.
            SetMinMaxTriggerPrice();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Without a quote, the previous limits stay as they were.
        /// </summary>
        private void SetMinMaxTriggerPrice()
        {
            if (Quote == null)
            {
                return;
            }

            // OrderId decides between the create calculations and the edit calculations; the edit
            // ones also take IsStop and IsBuy.
            MaxTriggerPrice = OrderId == 0
                ? Calculator.GetMaxRangeOnCreate(Market, Quote)
                : Calculator.GetMinRangedOnEdit(Market, Quote, IsStop, IsBuy);

            MinTriggerPrice = OrderId == 0
                ? Calculator.GetMinRangeOnCreate(Market, Quote)
                : Calculator.GetMaxRangedOnEdit(Market, Quote, IsStop, IsBuy);
        }

        /// <summary>
        /// Method that fill DTO by UI
        /// </summary>
        public T CreateDto<T>(Guid requestId)
            where T : NewStopLimitOrderRequestDTO, new()
        {
            OrderApplicability applicability = SelectedApplicability;
            // The expiry is sent only while the field is visible. A hidden field sends null, even
            // if ExpiryDate still holds a value.
            DateTime? expiryDate = IsExpiryDateVisible ? ExpiryDate : null;

            // Quote must be non-null, because Bid, Offer and AuditId are read from it. A missing
            // trigger price or quantity is sent as 0. AutoRollover is true only when both the
            // market and the user setting allow it.
            var result = new T
            {
                OrderId = OrderId,
                Applicability = applicability,
                Direction = IsBuy ? OrderDirection.Buy : OrderDirection.Sell,
                TriggerPrice = TriggerPrice ?? default(Decimal),
                BidPrice = Quote.Bid,
                Quantity = QuantityModel.Value ?? default(Decimal),
                AuditId = Quote.AuditId,
                OfferPrice = Quote.Offer,
                MarketId = Market.MarketId,
                AutoRollover = Market.AllowRollover && IsAutoRolloverEnabled,
                ExpiryDateTimeUTC = expiryDate,
                IfDone = this.AttachedOrders.CreateApiIfDone(),
                AllocationProfileId = Profile?.Id,
                Id = requestId
            };

            // PositionMethodId is set only when the hedge option is visible; otherwise the DTO
            // keeps its default.
            if (this.IsHedgeVisible)
            {
                result.PositionMethodId = IsHedgeSelected
                    ? OrderPositionMethodType.LongAndShort
                    : OrderPositionMethodType.LongOrShortOnly;
            }

            return result;
        }

        protected void OnCommandCompleted(ApiTradeOrderResponseDTO result, Action onSuccess, Action<ApiTradeOrderResponseDTO> onRedCard, AnalyticsOrderViewModel sender)
        {
            // Analytics are sent for every outcome, before the result is examined.
            SendAnalytics(result, sender);
            
            // Only Accepted and Pending count as success; every other status goes to the red-card
            // handler.
            if (result.Status == InstructionStatus.Accepted || result.Status == InstructionStatus.Pending)
            {
                onSuccess();
                return;
            }

            onRedCard(result);
        }

        #endregion

        protected override DealTicketSubmittedAnalytics GetAnalytics(string resultedAction)
        {
            // A single order passes itself as the only order, with null for the second one.
            return new OrderSubmittedAnalytics(resultedAction, this.Market, this, null);
        }

        private ItemModel<OrderApplicability>[] GetApplicabilities()
        {
            // Fixed order of the combo items: GoodTillDate, GoodTillCancelled, GoodForDay.
            return new[]
            {
                this.BuildModel(OrderApplicability.GoodTillDate),
                this.BuildModel(OrderApplicability.GoodTillCancelled),
                this.BuildModel(OrderApplicability.GoodForDay),
            };
        }

        private ItemModel<OrderApplicability> BuildModel(OrderApplicability applicability)
        {
            // The enum member's name is used as the localisation key for its label.
            return new ItemModel<OrderApplicability>(this.GetString(applicability.ToString()), applicability);
        }
    }
}
