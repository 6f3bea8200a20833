/*
 * Models the stop leg of an attached order, adding guaranteed and trailing options to the shared
 * attached-order settings. Guaranteed and trailing exclude each other and are offered only on new
 * orders. A guaranteed stop also needs an open market, and a null quote counts as closed. When the
 * order objects are built, a trailing stop sends its distance instead of a trigger price. On
 * knockout markets the gateway trigger is converted through Calculator into an underlying price,
 * and the direction is set from the knockout side.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using IxneDor.Algo;
using IxneDor.Algo.Interfaces;
using IxneDor.Interfaces.Localization;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Services;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using Prism.Events;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders
{
    public class StopOrderSettingsViewModel : AttachedOrderSettingsViewModel
    {
        const string StopKey = "StopAndLimit_Stop";
        const string GuaranteedMessageForMultiplyKey = "MarketOrder_AttachedOrder_GuaranteedMessageForMultiply";
        const string GuaranteedMessageForPersentKey = "MarketOrder_AttachedOrder_GuaranteedMessageForPersent";
        const string MarketClosedErrorMessageKey = "Market_Closed_TextError";
        const string MarketSuspendedErrorMessageKey = "Market_Suspended_TextError";

        public bool IsMarketClosed
        {
            get
            {
                // A missing quote counts as closed, as do the Closed and Suspended statuses.
                return Quote == null || Quote.StatusSummary == MarketStatusSummary.Closed || Quote.StatusSummary == MarketStatusSummary.Suspended;
            }
        }

        public override string GuaranteedMessage
        {
            get
            {
                // When the market is closed the text says why; otherwise it states the guaranteed
                // premium for the market's premium unit.
                return IsMarketClosed ? GetClosedMarketErrorMessage() : GetPremiumTypeMessage();
            }
        }

        private string GetPremiumTypeMessage()
        {
            string messageFormat;

            // The premium unit picks the message format, and any unit other than the two handled
            // throws.
            switch (Market.GuaranteedOrderPremiumUnits)
            {
                case GuaranteedOrderPremiumUnitType.MultipleOfQuantity:
                    messageFormat = GetString(GuaranteedMessageForMultiplyKey, false);
                    break;
                case GuaranteedOrderPremiumUnitType.PercentOfConsideration:
                    messageFormat = GetString(GuaranteedMessageForPersentKey, false);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // The premium is shown to two decimals, so 0.3 becomes 0.30; with no premium, an empty
            // string fills the placeholder.
            string premium = Market.GuaranteedOrderPremium.HasValue ? Market.GuaranteedOrderPremium.Value.ToString("0.00") : string.Empty;
            return string.Format(messageFormat, premium);
        }

        decimal EffectiveSpreadCorrection
        {
            // Position orders get no spread correction, while other orders use the full spread.
            get { return IsPositionOrder ? 0 : Spread; }
        }

        public override Visibility IsGuaranteedVisibility
        {
            get
            {
                if (!IsGuaranteedVisible)
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        public override Visibility TrailingDistanceVisibility
        {
            get
            {
                // The trailing distance shows only when trailing is on and the leg is enabled.
                if (!IsTrailingVisible || !IsEnabled)
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        public override bool IsGuaranteedEnabled
        {
            get
            {
                // Guaranteed and trailing exclude each other, since each is disabled while the
                // other is set, and both need a new order.
                return !IsMarketClosed && IsNewOrder && !IsTrailing;
            }
        }

        public override bool IsTrailingEnabled
        {
            get
            {
                return IsNewOrder && !IsGuaranteed;
            }
        }

        public override string Name
        {
            get
            {
                return GetString(StopKey, false);
            }
        }

        public override decimal MaxEstimatedPnl
        {
            // A stop's estimate range runs from decimal.MinValue up to -0.001, so it covers only
            // negative values.
            get { return -0.001m; }
        }

        public override decimal MinEstimatedPnl
        {
            get { return decimal.MinValue; }
        }

        protected override decimal EffectiveMinDistance
        {
            // Guaranteed stops use the guaranteed minimum distance; a missing distance of either
            // kind counts as 0.
            get { return IsGuaranteed ? GuaranteedMinDistance ?? 0 : MinDistance ?? 0; }
        }

        public override bool IsStop
        {
            get
            {
                return true;
            }
        }

        public override bool IsBuy
        {
            get { return base.IsBuy; }
            set
            {
                base.IsBuy = value;
                // Knockout markets always show the min price and never the max. Elsewhere a buy
                // shows the max and a sell the min; for example, a non-knockout buy gives min
                // false and max true.
                IsMinPriceVisible = Market.IsKnockout || !value;
                IsMaxPriceVisible = !Market.IsKnockout && value;
            }
        }

        public StopOrderSettingsViewModel(ApiMarketInformationDTO market, IDataFormatter dataFormatter, IPropertyRegistry propertyRegistry, ILocalizationRegistry localizationRegistry,
            IEventAggregator eventAggregator, PriceDTO quote, decimal? parentTriggerPrice, bool isEntryOrder, ITradingCalculationsService calculationsService, IAttachedOrderStrategy attachedOrderStrategy, IMoneyService moneyService)
            : base(market, dataFormatter, localizationRegistry, propertyRegistry, eventAggregator, quote, parentTriggerPrice, isEntryOrder, calculationsService, attachedOrderStrategy, moneyService)
        {
        }

        protected override void OnLocalizationChangedEvent(EventArgs obj)
        {
            base.OnLocalizationChangedEvent(obj);

            OnPropertyChanged("GuaranteedMessage");
        }

        public override void SetOrder(IAttachedOrderDetails order)
        {
            base.SetOrder(order);

            IsGuaranteed = order.Guaranteed;
            IsTrailing = order.IsTrailing;

            // Points is overwritten with the trailing distance only for trailing orders.
            if (order.IsTrailing)
                Points = order.TrailingDistance;
        }

        public override GatewayStopLimitOrderDTO CreateGatewayStopLimitOrder()
        {
            var order = base.CreateGatewayStopLimitOrder();

            order.Guaranteed = IsGuaranteed;

            // Trailing stops carry no trigger price; the distance is written from Points below.
            if (IsTrailing)
            {
                order.TriggerPrice = null;
            }
            else if (Market.IsKnockout && Quote != null && Points != null)
            {
                // For an update with a known knockout level and trigger, points are recomputed
                // from the knockout price at the current quote (offer for up knockouts, bid
                // otherwise). Those points are then converted back to an underlying trigger, while
                // a new order converts Points directly.
                if (IsUpdateOrder && KnockoutLevel != null && TriggerPrice != null)
                {
                    decimal currentPrice = Market.KnockoutInfo.IsUp() ? Quote.Offer : Quote.Bid;
                    decimal knockoutPrice = Calculator.ComputeKnockoutPrice(Market, KnockoutLevel.Value, currentPrice);
                    decimal knockoutPoints = Calculator.ComputeKoPointsFromKoPrice(TriggerPrice.Value, knockoutPrice, IsStop);
                    order.TriggerPrice = Calculator.ComputeUnderlyingPriceFromKoPrice(Market, Quote, knockoutPoints, true);
                }
                else
                {
                    order.TriggerPrice = Calculator.ComputeUnderlyingPriceFromKoPrice(Market, Quote, Points.Value, true);
                }

                // The direction is set from the knockout side alone, not from IsBuy: up knockouts
                // sell and all others buy.
                order.Direction = Market.KnockoutInfo.IsUp() ? OrderDirection.Sell : OrderDirection.Buy;
            }
            else
            {
                // Non-knockout markets, and knockout markets without a quote or points, send the
                // entered trigger unchanged.
                order.TriggerPrice = TriggerPrice;
            }

            order.TrailingDistance = IsTrailing ? Points : (decimal?)null;

            return order;
        }

        public override ApiStopLimitOrderDTO CreateApiStopLimitOrder()
        {
            // Unlike the gateway variant, no knockout conversion is applied here; the trigger is
            // sent as entered unless the stop is trailing.
            var order = base.CreateApiStopLimitOrder();

            order.Guaranteed = IsGuaranteed;
            order.TriggerPrice = IsTrailing ? null : TriggerPrice;
            order.TrailingDistance = IsTrailing ? Points : (decimal?)null;

            return order;
        }

        protected override void OnGuaranteedChanged()
        {
            // Price bounds and valued-property notifications are refreshed only once the parent
            // trigger price is known, while validity is re-raised in every case.
            if (ParentTriggerPrice != null)
            {
                UpdateMinMaxPrices();
                RaiseValuedPropertiesWereChanged(false);
            }

            RaiseValidityChanged();
        }

        private string GetClosedMarketErrorMessage()
        {
            // Mirrors IsMarketClosed: a missing quote yields the closed text, and any status other
            // than Suspended or Closed yields null.
            if (Quote == null)
                return GetString(MarketClosedErrorMessageKey, false);

            switch (Quote.StatusSummary)
            {
                case MarketStatusSummary.Suspended:
                    return GetString(MarketSuspendedErrorMessageKey, false);
                case MarketStatusSummary.Closed:
                    return GetString(MarketClosedErrorMessageKey, false);
                default:
                    return null;
            }
        }
    }
}
