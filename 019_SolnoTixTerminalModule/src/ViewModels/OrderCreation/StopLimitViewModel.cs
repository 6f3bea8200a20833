/*
 * Holds the paired stop and limit legs attached to a parent order and keeps them in step with one
 * shared set of parent values. Setters for buy side, parent amount, parent trigger price,
 * reference price, position and distance modes each store the value and then push it to both child
 * models. The applicability chosen here, with its expiry date, is stamped onto every leg that has
 * data when gateway or API if-done DTOs are built. Validity combines the base result with the rule
 * that good-till-date needs an expiry date.
 */
using System;
using IxneDor.Core;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using JetBrains.Annotations;
using Microsoft.Practices.Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public sealed class StopLimitViewModel : AmountAwareViewModel
    {
        /// <summary>
        /// Localization key for the validation message on ExpiryDate; it is passed to GetString,
        /// not shown as is.
        /// </summary>
        private const string ExpiryDateErrorKey = "DateTimePicker_EmptyDate_Message";
        private static readonly string ApplicabilitiesPropertyName = PropertyName.For((StopLimitViewModel p) => p.Applicabilities);
        private bool _isExpiryDateRequired;
        private static readonly string IsExpiryDateRequiredPropertyName = PropertyName.For((StopLimitViewModel p) => p.IsExpiryDateRequired);
        private DateTime? _expiryDate;
        private static readonly string ExpiryDatePropertyName = PropertyName.For((StopLimitViewModel p) => p.ExpiryDate);
        private static readonly string IsExpiryDateVisiblePropertyName = PropertyName.For((StopLimitViewModel p) => p.IsExpiryDateVisible);
        private OrderApplicability _selectedApplicability;
        private static readonly string SelectedApplicabilityPropertyName = PropertyName.For((StopLimitViewModel p) => p.SelectedApplicability);
        private bool _isPositionOrders;
        private static readonly string IsPositionOrdersPropertyName = PropertyName.For((StopLimitViewModel p) => p.IsPositionOrders);
        private bool _isByDistanceMode;
        private static readonly string IsByDistanceModePropertyName = PropertyName.For((StopLimitViewModel p) => p.IsByDistanceMode);
        private bool _isBuy;
        private static readonly string IsBuyPropertyName = PropertyName.For((StopLimitViewModel p) => p.IsBuy);
        private decimal? _parentAmount;
        private static readonly string ParentAmountPropertyName = PropertyName.For((StopLimitViewModel p) => p.ParentAmount);
        private decimal? _parentTriggerPrice;
        private static readonly string ParentTriggerPricePropertyName = PropertyName.For((StopLimitViewModel p) => p.ParentTriggerPrice);
        private decimal? _priceForDistanceAway;
        private const string StopLimitItemAutomationIdPrefix = "StopLimitItem_";
        private const string StopLimitTabItemAutomationIdPrefix = "StopLimitTabItem_";

        /// <summary>
        /// Only used to build the automation ids below; for example, ModelIndex 2 gives
        /// "StopLimitItem_2" and "StopLimitTabItem_2".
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

        /// <summary>
        /// Rebuilt on each localization change, so it holds fresh item instances while the selected
        /// enum value stays the same.
        /// </summary>
        public ItemModel<OrderApplicability>[] Applicabilities { get; private set; }

        public bool IsExpiryDateRequired
        {
            get { return _isExpiryDateRequired; }
        }

        public DateTime? ExpiryDate
        {
            get { return _expiryDate; }
            set { Set(ref _expiryDate, value, RaiseValidityChanged, ExpiryDatePropertyName); }
        }

        /// <summary>
        /// Mirrors IsExpiryDateRequired, so the date picker shows only for good-till-date.
        /// </summary>
        public bool IsExpiryDateVisible
        {
            get { return IsExpiryDateRequired; }
        }

        public OrderApplicability SelectedApplicability
        {
            get { return _selectedApplicability; }
            // The selection is stored first, then the required flag is derived from it. The expiry
            // date and visibility property names go in the same call because both depend on that
            // flag, and RaiseValidityChanged runs because IsExpiryDateValid changes with it.
            set
            {
                Set(ref _selectedApplicability, value, SelectedApplicabilityPropertyName);
                Set(ref _isExpiryDateRequired, value == OrderApplicability.GoodTillDate, RaiseValidityChanged, IsExpiryDateRequiredPropertyName, ExpiryDatePropertyName, IsExpiryDateVisiblePropertyName);
            }
        }

        public bool IsPositionOrders
        {
            get { return _isPositionOrders; }
            // These setters have no null check on the children. They rely on the constructor
            // having created both legs.
            set
            {
                Set(ref _isPositionOrders, value, IsPositionOrdersPropertyName);
                StopModel.IsPositionOrder = value;
                LimitModel.IsPositionOrder = value;
            }
        }
        public bool IsByDistanceMode
        {
            get
            {
                return _isByDistanceMode;
            }
            // Both legs are checked for null before the mode is forwarded; the other forwarding
            // setters do not check.
            set
            {
                Set(ref _isByDistanceMode, value, IsByDistanceModePropertyName);
                if (StopModel != null)
                {
                    StopModel.IsDistanceAwayMode = value;
                }
                if (LimitModel != null)
                {
                    LimitModel.IsDistanceAwayMode = value;
                }
            }
        }
        public StopOrderSettingsViewModel StopModel { get; private set; }

        public LimitOrderSettingsViewModel LimitModel { get; private set; }

        public bool IsBuy
        {
            get { return _isBuy; }
            set
            {
                Set(ref _isBuy, value, IsBuyPropertyName);
                LimitModel.IsBuy = value;
                StopModel.IsBuy = value;
            }
        }

        public decimal? ParentAmount
        {
            get { return _parentAmount; }
            set
            {
                Set(ref _parentAmount, value, ParentAmountPropertyName);
                StopModel.ParentAmount = value;
                LimitModel.ParentAmount = value;
            }
        }

        /// <summary>
        /// True if either leg has data; CreateGatewayIfDone and CreateApiIfDone add only the legs
        /// whose own HasData is true.
        /// </summary>
        public bool HasData
        {
            get { return LimitModel.HasData || StopModel.HasData; }
        }

        public decimal? ParentTriggerPrice
        {
            get { return _parentTriggerPrice; }
            set
            {
                Set(ref _parentTriggerPrice, value, ParentTriggerPricePropertyName);
                LimitModel.ParentTriggerPrice = value;
                StopModel.ParentTriggerPrice = value;
            }
        }

        public decimal? PriceForDistanceAway
        {
            get { return _priceForDistanceAway; }
            // Stored without raising a change notification of its own and forwarded to both legs,
            // which measure distances from it; the stop leg's GetDistanceAway and GetTriggerPrice
            // read it as the reference price.
            set
            {
                _priceForDistanceAway = value;
                LimitModel.PriceForDistanceAway = value;
                StopModel.PriceForDistanceAway = value;
            }
        }

        public override bool IsValid
        {
            get { return base.IsValid && IsExpiryDateValid; }
        }

        /// <summary>
        /// True for every applicability except good-till-date; for good-till-date it needs
        /// ExpiryDate to be set. For example, GoodForDay with no date is valid, and GoodTillDate
        /// with no date is not.
        /// </summary>
        private bool IsExpiryDateValid
        {
            get { return SelectedApplicability != OrderApplicability.GoodTillDate || SelectedApplicability == OrderApplicability.GoodTillDate && ExpiryDate.HasValue; }
        }

        public StopLimitViewModel(ApiMarketInformationDTO market, IDataFormatter dataFormatter, IPropertyRegistry propertyRegistry, ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator, PriceDTO quote, decimal? parentTriggerPrice, bool isEntryOrder, [NotNull] ISessionManager sessionManager, ITradingCalculationsService calculationsService)
            : base(localizationRegistry, eventAggregator, market)
        {
            // Checked here because both child models are built with this formatter right after.
            if (dataFormatter == null)
            {
                throw new ArgumentNullException("dataFormatter");
            }
            // Both legs get identical arguments, so they start from the same market, quote and
            // parent trigger price.
            StopModel = new StopOrderSettingsViewModel(market, dataFormatter, propertyRegistry, localizationRegistry, eventAggregator, quote, parentTriggerPrice, isEntryOrder, sessionManager, calculationsService);
            LimitModel = new LimitOrderSettingsViewModel(market, dataFormatter, propertyRegistry, localizationRegistry, eventAggregator, quote, parentTriggerPrice, isEntryOrder, sessionManager, calculationsService);
            AddModel(StopModel);
            AddModel(LimitModel);
            // Applicabilities must exist before SetDefaultApplicability, which indexes into it.
            Applicabilities = GetApplicabilities();
            SetDefaultApplicability();
        }

        /// <summary>
        /// Matches only a leg whose OrderId has a value; for example, a leg with a null OrderId
        /// gives 0 from GetValueOrDefault but does not match orderId 0 because HasValue is false.
        /// </summary>
        public bool HasOrder(int orderId)
        {
            if (StopModel != null)
            {
                int? stopOrderId = StopModel.OrderId;
                if (stopOrderId.GetValueOrDefault() == orderId && stopOrderId.HasValue)
                {
                    return true;
                }
            }
            if (LimitModel != null)
            {
                int? limitOrderId = LimitModel.OrderId;
                if (limitOrderId.GetValueOrDefault() == orderId && limitOrderId.HasValue)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Loads existing legs into the children. When both are present, the limit leg is applied
        /// last, so its applicability and expiry date overwrite the ones taken from the stop leg.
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

        /// <summary>
        /// Legs without data are left as the new DTO has them; each included leg gets this view
        /// model's applicability and expiry date.
        /// </summary>
        public GatewayIfDoneDTO CreateGatewayIfDone()
        {
            GatewayIfDoneDTO ifDone = new GatewayIfDoneDTO();
            if (LimitModel.HasData)
            {
                ifDone.Limit = LimitModel.CreateGatewayStopLimitOrder();
                SetGatewayIfDoneApplicability(ifDone.Limit);
            }
            if (StopModel.HasData)
            {
                ifDone.Stop = StopModel.CreateGatewayStopLimitOrder();
                SetGatewayIfDoneApplicability(ifDone.Stop);
            }
            return ifDone;
        }

        public ApiIfDoneDTO CreateApiIfDone(OrderApplicability applicability, DateTime? expiryDate)
        {
            ApiIfDoneDTO ifDone = new ApiIfDoneDTO();
            if (LimitModel.HasData)
            {
                ifDone.Limit = LimitModel.CreateApiStopLimitOrder();
                SetApiIfDoneApplicability(applicability, expiryDate, ifDone.Limit);
            }
            if (StopModel.HasData)
            {
                ifDone.Stop = StopModel.CreateApiStopLimitOrder();
                SetApiIfDoneApplicability(applicability, expiryDate, ifDone.Stop);
            }
            return ifDone;
        }

        /// <summary>
        /// Adds the expiry date error on top of the base validation; every other column goes
        /// straight to the base indexer.
        /// </summary>
        public override string this[string columnName]
        {
            get
            {
                if (columnName == ExpiryDatePropertyName && !IsExpiryDateValid)
                {
                    return GetString(ExpiryDateErrorKey);
                }
                return base[columnName];
            }
        }

        /// <summary>
        /// The item texts come from GetString, so the list is rebuilt after a language change.
        /// SelectedApplicability and ExpiryDate are raised as well so that bound controls pick up
        /// the new items and messages.
        /// </summary>
        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            Applicabilities = GetApplicabilities();
            OnPropertyChanged(new string[]
            {
                ApplicabilitiesPropertyName,
                SelectedApplicabilityPropertyName,
                ExpiryDatePropertyName
            });
        }

        private void SetGatewayIfDoneApplicability(GatewayStopLimitOrderDTO dto)
        {
            dto.Applicability = SelectedApplicability;
            // An expiry date is sent only for good-till-date; a date left in the picker after
            // switching to another applicability is sent as null.
            dto.ExpiryDateTimeUTC = (IsExpiryDateRequired ? ExpiryDate : null);
        }

        private void SetApiIfDoneApplicability(OrderApplicability applicability, DateTime? expiryDate, ApiStopLimitOrderDTO dto)
        {
            dto.Applicability = SelectedApplicability;
            dto.ExpiryDateTimeUTC = (IsExpiryDateRequired ? ExpiryDate : null);
        }

        /// <summary>
        /// The applicability is set before ExpiryDate, so the ExpiryDate setter's validity check
        /// sees the required flag for the new applicability.
        /// </summary>
        private void SetApplicability(IAttachedOrderDetails order)
        {
            SelectedApplicability = order.Applicability;
            ExpiryDate = order.ExpiryDateTimeUTC;
        }

        private void SetDefaultApplicability()
        {
            // Index 1 in GetApplicabilities is GoodTillCancel, so new stop/limit pairs start as
            // good-till-cancel with no expiry date required.
            SelectedApplicability = Applicabilities[1].Value;
        }

        private ItemModel<OrderApplicability>[] GetApplicabilities()
        {
            return new[]
            {
                BuildModel(OrderApplicability.GoodTillDate),
                BuildModel(OrderApplicability.GoodTillCancel),
                BuildModel(OrderApplicability.GoodForDay)
            };
        }

        /// <summary>
        /// The enum name doubles as the localization key for the item's display text.
        /// </summary>
        private ItemModel<OrderApplicability> BuildModel(OrderApplicability applicability)
        {
            return new ItemModel<OrderApplicability>(GetString(applicability.ToString()), applicability);
        }
    }
}
