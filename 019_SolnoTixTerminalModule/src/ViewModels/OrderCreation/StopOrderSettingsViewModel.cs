/*
 * Models the stop leg of an attached order, computing trigger price, distance away and trailing
 * distance from the reference price PriceForDistanceAway. The sign of each calculation flips with
 * IsBuy: a buy stop sits above the reference and a sell stop sits below it. Guaranteed and
 * trailing modes switch each other off through their enable flags. The DTOs built here carry
 * either a trigger price or a trailing distance, depending on IsTrailing.
 */
using System;
using System.Windows;
using IxneDor.Interfaces;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using JetBrains.Annotations;
using Microsoft.Practices.Prism.Events;
using IxneDor.Helpers;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation
{
    public class StopOrderSettingsViewModel : AttachedOrderSettingsViewModel
    {
        private const string StopKey = "StopAndLimit_Stop";
        private static readonly string GuaranteedMessagePropertyName = PropertyName.For<StopOrderSettingsViewModel>(e => e.GuaranteedMessage);
        private const string GuaranteedMessageForMultiplyKey = "MarketOrder_AttachedOrder_GuaranteedMessageForMultiply";
        private const string GuaranteedMessageForPersentKey = "MarketOrder_AttachedOrder_GuaranteedMessageForPersent";

    /// <summary>
    /// Chooses the message key by the market's premium unit type and formats the premium with two
    /// decimals; for example, 1.5 gives "1.50", and a missing premium gives an empty string.
    /// </summary>
    public override string GuaranteedMessage
    {
        get
        {
            return string.Format(GetString(this.Market.GuaranteedOrderPremiumUnits == GuaranteedOrderPremiumUnitType.Multiple ? GuaranteedMessageForMultiplyKey : GuaranteedMessageForPersentKey, false), this.Market.GuaranteedOrderPremium.HasValue ? this.Market.GuaranteedOrderPremium.Value.ToString("0.00") : string.Empty);
        }
    }
        /// <summary>
        /// Used only by SetDefaultValues: non-position orders add the spread to the default
        /// distance, while position orders add nothing.
        /// </summary>
        private decimal EffectiveSpreadCorrection
        {
            get
            {
                if (!IsPositionOrder)
                {
                    return Spread;
                }
                return 0;
            }
        }

        public override Visibility IsGuaranteedVisibility { get { return IsGuaranteedVisible ? Visibility.Visible : Visibility.Collapsed; } }
        /// <summary>
        /// Trailing distance is shown only when trailing is visible and the view model is enabled.
        /// </summary>
        public override Visibility TrailingDistanceVisibility { get { return IsTrailingVisible && IsEnabled ? Visibility.Visible : Visibility.Collapsed; } }

        /// <summary>
        /// Guaranteed and trailing exclude each other, and neither can be changed except on a new
        /// order.
        /// </summary>
        public override bool IsGuaranteedEnabled { get { return IsNewOrder && !IsTrailing; } }
        public override bool IsTrailingEnabled { get { return IsNewOrder && !IsGuaranteed; } }

        public override string Name
        {
            get { return GetString(StopKey); }
        }

        /// <summary>
        /// Guaranteed stops use their own minimum distance; a missing minimum counts as 0.
        /// </summary>
        protected override decimal EffectiveMinDistance
        {
            get
            {
                decimal? minDistance = IsGuaranteed ? GuaranteedMinDistance : MinDistance;
                if (!minDistance.HasValue)
                {
                    return 0;
                }
                return minDistance.GetValueOrDefault();
            }
        }

        protected override bool IsStop
        {
            get { return true; }
        }

        public override bool IsBuy
        {
            get { return base.IsBuy; }
            // A buy stop shows the minimum price limit and a sell stop shows the maximum, never
            // both.
            set
            {
                base.IsBuy = value;
                IsMinPriceVisible = value;
                IsMaxPriceVisible = !value;
            }
        }

        public StopOrderSettingsViewModel(ApiMarketInformationDTO market, IDataFormatter dataFormatter, IPropertyRegistry propertyRegistry, ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator, PriceDTO quote, decimal? parentTriggerPrice, bool isEntryOrder, ISessionManager sessionManager, ITradingCalculationsService calculationsService)
            : base(market, dataFormatter, localizationRegistry, propertyRegistry, eventAggregator, quote, parentTriggerPrice, isEntryOrder, sessionManager, calculationsService)
        {
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);
            OnPropertyChanged(new[] { GuaranteedMessagePropertyName });
        }

        public override void SetOrder(IAttachedOrderDetails order)
        {
            // The stop-only flags are copied after the base has loaded the common order fields.
            base.SetOrder(order);
            IsGuaranteed = ((IAttachedOrderDetailsBase)order).Guaranteed;
            IsTrailing = ((IAttachedOrderDetailsBase)order).IsTrailing;
            TrailingDistance = order.TrailingDistance;
        }

        public override GatewayStopLimitOrderDTO CreateGatewayStopLimitOrder()
        {
            GatewayStopLimitOrderDTO gateWayStopLimitOrderDTO = base.CreateGatewayStopLimitOrder();
            // Trailing orders send a null trigger price with a trailing distance; fixed stops send
            // the reverse.
            gateWayStopLimitOrderDTO.Guaranteed = IsGuaranteed;
            ((SolnoTix.TerminalModule.Business.Services.DataObjects.GatewayOrderDTO)gateWayStopLimitOrderDTO).TriggerPrice = (IsTrailing ? null : TriggerPrice);
            gateWayStopLimitOrderDTO.TrailingDistance = (IsTrailing ? TrailingDistance : null);
            return gateWayStopLimitOrderDTO;
        }

        public override ApiStopLimitOrderDTO CreateApiStopLimitOrder()
        {
            ApiStopLimitOrderDTO apiStopLimitOrderDTO = base.CreateApiStopLimitOrder();
            apiStopLimitOrderDTO.Guaranteed = IsGuaranteed;
            apiStopLimitOrderDTO.TriggerPrice = (IsTrailing ? null : TriggerPrice);
            apiStopLimitOrderDTO.TrailingDistance = (IsTrailing ? TrailingDistance : null);
            return apiStopLimitOrderDTO;
        }

        /// <summary>
        /// The result is positive when the stop lies on the expected side of the reference: for a
        /// buy, reference 100 and trigger 105 give 5; for a sell, reference 100 and trigger 95 give
        /// 5. Null prices count as 0.
        /// </summary>
        protected override decimal GetDistanceAway()
        {
            if (!IsBuy)
            {
                return (PriceForDistanceAway ?? 0) - (TriggerPrice ?? 0);
            }
            return (TriggerPrice ?? 0) - (PriceForDistanceAway ?? 0);
        }

        /// <summary>
        /// A fixed stop adds or subtracts DistanceAway in price units. A trailing stop converts the
        /// reference to points, applies TrailingDistance there, and converts back to a price.
        /// </summary>
        protected override decimal GetTriggerPrice()
        {
            if (!IsTrailing)
            {
                if (!IsBuy)
                {
                    return (PriceForDistanceAway ?? 0) - (DistanceAway ?? 0);
                }
                return (PriceForDistanceAway ?? 0) + (DistanceAway ?? 0);
            }
            if (!IsBuy)
            {
                return Market.ToPrice(Market.ToPoints(PriceForDistanceAway ?? 0) - (TrailingDistance ?? 0));
            }
            return Market.ToPrice(Market.ToPoints(PriceForDistanceAway ?? 0) + (TrailingDistance ?? 0));
        }

        /// <summary>
        /// The difference is taken in points and rounded to one decimal with Math.Round's default
        /// to-even midpoint rule; for example, 12.35 becomes 12.4 and 12.25 becomes 12.2.
        /// </summary>
        protected override decimal GetTrailingDistance()
        {
            decimal distance;
            if (!IsBuy)
            {
                distance = Market.ToPoints((PriceForDistanceAway ?? 0)) - Market.ToPoints((TriggerPrice ?? 0));
            }
            else
            {
                distance = Market.ToPoints((TriggerPrice ?? 0)) - Market.ToPoints((PriceForDistanceAway ?? 0));
            }
            return Math.Round(distance, 1);
        }

        protected override void SetDefaultValues()
        {
            // Only an empty or zero distance is replaced; for example, a minimum of 5 and a spread
            // of 2 on a non-position order give 7.
            if (!DistanceAway.HasValue || DistanceAway == 0)
            {
                DistanceAway = EffectiveMinDistance + EffectiveSpreadCorrection;
            }
            // The trigger starts at the nearest allowed price: the minimum for a buy and the
            // maximum for a sell.
            TriggerPrice = (IsBuy ? MinTriggerPrice : MaxTriggerPrice);
        }

        /// <summary>
        /// Toggling guaranteed changes EffectiveMinDistance, so the price limits are recalculated,
        /// but only when a parent trigger price exists. Validity is raised in every case.
        /// </summary>
        protected override void OnGuaranteedChanged()
        {
            if (ParentTriggerPrice.HasValue)
            {
                UpdateMinMaxPrices();
            }
            RaiseValidityChanged();
        }
    }
}
