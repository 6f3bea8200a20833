/*
 * Coordinates one attached stop leg and one attached limit leg of an if-done order behind a single
 * form item. Parent-order state such as side, amount, trigger price, edit mode and the position
 * flag is written here and pushed down into both leg view models. The applicability and expiry
 * date are held here once and shared by both legs. Value changes in either leg, and changes to
 * applicability, expiry or edit mode, surface as one property change named StopLimitViewModel.
 * Existing orders load through SetIfDone, and the Create methods turn the legs that hold data into
 * gateway or API if-done objects stamped with the shared applicability.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using IxneDor.Algo.Interfaces;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Services;
using GALVENO.UI;
using GALVENO.UI.Interfaces;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders
{
    public sealed class StopLimitViewModel : AmountAwareViewModel, IOrderFormSettingsDepended
    {
        /// <summary>
        /// Localization key of the validation message shown for ExpiryDate when Good Till Date is
        /// selected without a date.
        /// </summary>
        const string ExpiryDateErrorKey = "DateTimePicker_EmptyDate_Message";

        bool _isExpiryDateRequired;
        DateTime? _expiryDate;
        OrderApplicability _selectedApplicability;
        bool _isPositionOrders;
        EditMode _editMode;
        bool _isBuy;
        decimal? _parentAmount;
        decimal? _parentTriggerPrice;
        decimal? _priceForDistanceAway;
        private bool _isCloseVisible;
        private string _description;

        private string _pointsLabel;
        const string StopLimitItemAutomationIdPrefix = "StopLimitItem_";
        const string StopLimitTabItemAutomationIdPrefix = "StopLimitTabItem_";

        #region [  Properties  ]

        /// <summary>
        /// Appended to the automation id prefixes so each stop/limit item in a list gets distinct
        /// ids; for example, index 2 gives StopLimitItem_2 and StopLimitTabItem_2.
        /// </summary>
        public int ModelIndex { private get; set; }

        public string StopLimitItemAutomationId
        {
            get { return StopLimitItemAutomationIdPrefix + ModelIndex; }
        }

        public string StopLimitTabItemAutomationId
        {
            get { return StopLimitTabItemAutomationIdPrefix + ModelIndex; }
        }

        public ItemModel<OrderApplicability>[] Applicabilities { get; private set; }

        public bool IsExpiryDateRequired
        {
            get
            {
                return _isExpiryDateRequired;
            }
        }

        public DateTime? ExpiryDate
        {
            get
            {
                return _expiryDate;
            }
            set
            {
                // Validity is re-raised through the callback handed to Set, and a real change is
                // also reported as the aggregate StopLimitViewModel change.
                if (Set(ref _expiryDate, value, RaiseValidityChanged))
                    RaiseStopLimitModelValuedPropertyWereChangedEvent(null, null);
            }
        }

        public bool IsExpiryDateVisible
        {
            get
            {
                return IsExpiryDateRequired;
            }
        }

        public OrderApplicability SelectedApplicability
        {
            get
            {
                return _selectedApplicability;
            }
            set
            {
                if (Set(ref _selectedApplicability, value))
                    RaiseStopLimitModelValuedPropertyWereChangedEvent(null, null);

                // The expiry requirement is derived from the selection: GoodTillDate makes it true
                // and any other value false. Only a flip raises validity and the three dependent
                // notifications. The stored ExpiryDate is kept either way.
                if (Set(ref _isExpiryDateRequired, value == OrderApplicability.GoodTillDate, RaiseValidityChanged))
                    OnPropertyChanged("IsExpiryDateRequired", "ExpiryDate", "IsExpiryDateVisible");
            }
        }

        public bool IsPositionOrders
        {
            get { return _isPositionOrders; }
            set
            {
                Set(ref _isPositionOrders, value);
                StopModel.IsPositionOrder = value;
                LimitModel.IsPositionOrder = value;
            }
        }

        public EditMode EditMode
        {
            get { return _editMode; }
            set
            {
                if (Set(ref _editMode, value))
                    RaiseStopLimitModelValuedPropertyWereChangedEvent(null, null);

                // Forwarded outside the change check, so both legs receive the mode even when this
                // item's own value was unchanged.
                StopModel.EditMode = value;
                LimitModel.EditMode = value;
            }
        }

        public StopOrderSettingsViewModel StopModel { get; }

        public LimitOrderSettingsViewModel LimitModel { get; }

        public bool IsBuy
        {
            get { return _isBuy; }
            set
            {
                Set(ref _isBuy, value);
                LimitModel.IsBuy = value;
                StopModel.IsBuy = value;
            }
        }

        public decimal? ParentAmount
        {
            get { return _parentAmount; }
            set
            {
                Set(ref _parentAmount, value);
                StopModel.ParentAmount = value;
                LimitModel.ParentAmount = value;
            }
        }

        /// <summary>
        /// True when at least one leg holds data; the Create methods likewise include only legs
        /// whose HasData is true.
        /// </summary>
        public bool HasData
        {
            get
            {
                return LimitModel.HasData || StopModel.HasData;
            }
        }

        public decimal? ParentTriggerPrice
        {
            get { return _parentTriggerPrice; }
            set
            {
                Set(ref _parentTriggerPrice, value);
                LimitModel.ParentTriggerPrice = value;
                StopModel.ParentTriggerPrice = value;
            }
        }

        /// <summary>
        /// Stored without a change notification on this item and forwarded to both legs.
        /// </summary>
        public decimal? PriceForDistanceAway
        {
            get { return _priceForDistanceAway; }
            set
            {
                _priceForDistanceAway = value;
                LimitModel.PriceForDistanceAway = value;
                StopModel.PriceForDistanceAway = value;
            }
        }

        public override bool IsValid
        {
            get
            {
                return base.IsValid && IsExpiryDateValid;
            }
        }

        /// <summary>
        /// Only Good Till Date needs a non-null ExpiryDate; every other applicability passes
        /// whatever the date.
        /// </summary>
        private bool IsExpiryDateValid
        {
            get
            {
                if (SelectedApplicability == OrderApplicability.GoodTillDate)
                    return SelectedApplicability == OrderApplicability.GoodTillDate && ExpiryDate != null;

                return true;
            }
        }

        public bool IsCloseVisible
        {
            get { return _isCloseVisible; }
            private set { Set(ref _isCloseVisible, value); }
        }

        public string Description
        {
            get { return _description; }
            set { Set(ref _description, value); }
        }

        public string PointsLabel
        {
            get { return _pointsLabel; }
            private set { Set(ref _pointsLabel, value); }
        }

        #endregion

        #region [  Constructor  ]

        [SuppressMessage("Microsoft.Maintainability", "CA1502: AvoidExcessiveComplexity")]
        public StopLimitViewModel(ApiMarketInformationDTO market, IDataFormatter dataFormatter, IPropertyRegistry propertyRegistry, ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator, PriceDTO quote, decimal? parentTriggerPrice, bool isEntryOrder, ITradingCalculationsService calculationsService, OrderFormSettings settings,
            IAttachedOrderStrategy attachedOrderStrategy, IMoneyService moneyService)
            : base(localizationRegistry, eventAggregator)
        {
            // Market has to be set before SetPointLabel runs below, because the label depends on
            // whether it is an FX market.
            Market = market;
            StopModel = new StopOrderSettingsViewModel(market, dataFormatter, propertyRegistry, localizationRegistry, eventAggregator, quote, parentTriggerPrice, isEntryOrder, calculationsService, attachedOrderStrategy, moneyService);
            LimitModel = new LimitOrderSettingsViewModel(market, dataFormatter, propertyRegistry, localizationRegistry, eventAggregator, quote, parentTriggerPrice, isEntryOrder, calculationsService, attachedOrderStrategy, moneyService);

            // A value change in either leg is re-raised as this item's aggregate change;
            // OnModelRemoved detaches both handlers again.
            StopModel.ValuedPropertyWereChangedEvent += RaiseStopLimitModelValuedPropertyWereChangedEvent;
            LimitModel.ValuedPropertyWereChangedEvent += RaiseStopLimitModelValuedPropertyWereChangedEvent;

            AddModel(StopModel);
            AddModel(LimitModel);

            // Applicabilities must exist before SetDefaultApplicability, which reads the second
            // entry of the array.
            Applicabilities = GetApplicabilities();

            SetDefaultApplicability();
            SetPointLabel();

            // Settings are applied to this item first, then to every nested child found that
            // implements IOrderFormSettingsDepended.
            OnOrderFormSettingsChanged(settings);
            GetChildRecursive<IOrderFormSettingsDepended>().ToList().ForEach(e => e.OnOrderFormSettingsChanged(settings));
        }

        #endregion

        #region [  Methods  ]

        /// <summary>
        /// Has an event-handler signature so the legs' events can call it; sender and args are
        /// ignored, and null is passed when it is called directly.
        /// </summary>
        private void RaiseStopLimitModelValuedPropertyWereChangedEvent(object sender, EventArgs e)
        {
            OnPropertyChanged("StopLimitViewModel");
        }

        public void OnOrderFormSettingsChanged(OrderFormSettings settings)
        {
            // The close button shows only while associated orders are disabled in the form
            // settings.
            IsCloseVisible = !settings.IsAssociatedOrdersEnabled;
        }

        public bool HasOrder(int orderId)
        {
            // Matches when either leg already carries the given order id.
            return StopModel?.OrderId == orderId || LimitModel?.OrderId == orderId;
        }

        /// <summary>
        /// Each non-null leg is loaded and copies its applicability and expiry here. When both legs
        /// are present the limit leg is applied last, so its applicability and expiry win.
        /// </summary>
        public void SetIfDone(IIfDone model)
        {
            if (model.Stop != null)
            {
                StopModel.SetOrder(model.Stop);
                SetApplicability(model.Stop);
            }

            if (model.Limit != null)
            {
                LimitModel.SetOrder(model.Limit);
                SetApplicability(model.Limit);
            }
        }

        public void OnPriceChanged(PriceDTO price)
        {
            StopModel.OnPriceChanged(price);
            LimitModel.OnPriceChanged(price);
        }

        [SuppressMessage("Microsoft.Usage", "CA1806: DoNotIgnoreMethodResults")]
        public GatewayIfDoneDTO CreateGatewayIfDone()
        {
            var order = new GatewayIfDoneDTO();

            // Legs without data leave their slot on the DTO unset; each included leg gets the
            // shared applicability and expiry.
            if (LimitModel.HasData)
            {
                order.Limit = LimitModel.CreateGatewayStopLimitOrder();
                SetDtoApplicability(order.Limit);
            }

            if (StopModel.HasData)
            {
                order.Stop = StopModel.CreateGatewayStopLimitOrder();
                SetDtoApplicability(order.Stop);
            }

            return order;
        }

        /// <summary>
        /// Same as CreateGatewayIfDone, except that a leg must also be enabled to be included; a
        /// disabled leg that holds data is left out.
        /// </summary>
        public GatewayIfDoneDTO CreateNfaGatewayIfDone()
        {
            var order = new GatewayIfDoneDTO();

            if (LimitModel.HasData && LimitModel.IsEnabled)
            {
                order.Limit = LimitModel.CreateGatewayStopLimitOrder();
                SetDtoApplicability(order.Limit);
            }

            if (StopModel.HasData && StopModel.IsEnabled)
            {
                order.Stop = StopModel.CreateGatewayStopLimitOrder();
                SetDtoApplicability(order.Stop);
            }

            return order;
        }

        [SuppressMessage("Microsoft.Usage", "CA1806: DoNotIgnoreMethodResults")]
        public ApiIfDoneDTO CreateApiIfDone()
        {
            var order = new ApiIfDoneDTO();

            if (LimitModel.HasData)
            {
                order.Limit = LimitModel.CreateApiStopLimitOrder();
                SetDtoApplicability(order.Limit);
            }

            if (StopModel.HasData)
            {
                order.Stop = StopModel.CreateApiStopLimitOrder();
                SetDtoApplicability(order.Stop);
            }

            return order;
        }

        /// <summary>
        /// Column-level validation: ExpiryDate reports the localized empty-date message while Good
        /// Till Date has no date. Every other column, and a valid date, falls through to the base
        /// checks.
        /// </summary>
        public override string this[string columnName]
        {
            get
            {
                if (columnName == "ExpiryDate" && !IsExpiryDateValid)
                    return GetString(ExpiryDateErrorKey, false);

                return base[columnName];
            }
        }

        #endregion

        #region [  Private Methods  ]

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);

            // Captions are localized when the items are built, so the array is rebuilt.
            // SelectedApplicability holds the enum value, so the selection carries over, and its
            // notification lets the selector match it again.
            Applicabilities = GetApplicabilities();
            SetPointLabel();
            OnPropertyChanged("Applicabilities", "SelectedApplicability", "ExpiryDate");
        }

        private void SetPointLabel()
        {
            PointsLabel = GetString(Market.IsFxMarket ? "AttachedOrderView_Pips" : "AttachedOrderView_Points", false);
        }

        private void SetDtoApplicability(IAttachedOrderDetails dto)
        {
            dto.Applicability = SelectedApplicability;
            // An entered date is sent only while Good Till Date is selected; for any other
            // applicability the expiry goes out as null.
            dto.ExpiryDateTimeUTC = IsExpiryDateRequired ? ExpiryDate : null;
        }

        private void SetApplicability(IAttachedOrderDetails order)
        {
            // Goes through the property setters, so the expiry requirement and change
            // notifications follow the loaded order.
            SelectedApplicability = order.Applicability;
            ExpiryDate = order.ExpiryDateTimeUTC;
        }

        private void SetDefaultApplicability()
        {
            // Index 1 is GoodTillCancelled in the order built by GetApplicabilities, so reordering
            // that array changes the default.
            SelectedApplicability = Applicabilities[1].Value; // GTC
        }

        private ItemModel<OrderApplicability>[] GetApplicabilities()
        {
            return new[]
            {
                BuildModel(OrderApplicability.GoodTillDate),
                BuildModel(OrderApplicability.GoodTillCancelled),
                BuildModel(OrderApplicability.GoodForDay)
            };
        }

        private ItemModel<OrderApplicability> BuildModel(OrderApplicability applicability)
        {
            // The enum member name doubles as the localization key; for example, GoodForDay is
            // looked up under the key GoodForDay.
            return new ItemModel<OrderApplicability>(GetString(applicability.ToString(), false), applicability);
        }

        protected override void OnModelRemoved(IViewModelBase model)
        {
            base.OnModelRemoved(model);

            // Detaches the handlers added in the constructor so the legs no longer raise changes
            // on this item.
            StopModel.ValuedPropertyWereChangedEvent -= RaiseStopLimitModelValuedPropertyWereChangedEvent;
            LimitModel.ValuedPropertyWereChangedEvent -= RaiseStopLimitModelValuedPropertyWereChangedEvent;
        }

        #endregion
    }
}
