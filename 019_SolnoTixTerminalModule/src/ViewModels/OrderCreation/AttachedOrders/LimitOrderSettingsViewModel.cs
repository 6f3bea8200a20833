/*
 * Configures the limit-order variant of an attached order and builds its gateway order. It fixes
 * the type as a non-stop, non-trailing order, takes its display name from a localized key, and
 * bounds estimated profit between 0.001 and decimal.MaxValue. Changing the buy side updates the
 * max and min price visibility flags. Order creation starts from the base class's DTO and sets
 * only the trigger price, plus the direction for knockout markets.
 */
using SolnoTix;
using SolnoTix.Interfaces;
using SolnoTix.Services.DataObjects;
using SolnoTix.Services.Queues.Mappers.DataObjects;
using Prism.Events;
using SolnoTix.TerminalModule.Business.Storage.PropertyRegistry;
using IxneDor.Interfaces.Localization;
using System.Windows;

namespace SolnoTix.TerminalModule.ViewModels.OrderCreation.AttachedOrders
{
    public class LimitOrderSettingsViewModel : AttachedOrderSettingsViewModel
    {
        private const string LimitKey = "StopAndLimit_Limit";

        public override bool IsTrailingVisible
        {
            get { return false; }
        }

        public override Visibility IsGuaranteedVisibility
        {
            // Hidden keeps the element's layout space while it is invisible, and Collapsed removes
            // that space.
            get { return IsGuaranteedVisible ? Visibility.Hidden : Visibility.Collapsed; }
        }

        public override Visibility TrailingDistanceVisibility
        {
            // Reads the base class's trailing flag, not the override above, which always returns
            // false.
            get { return base.IsTrailingVisible ? Visibility.Hidden : Visibility.Collapsed; }
        }

        public override string Name
        {
            get { return GetString(LimitKey, false); }
        }

        public override decimal MaxEstimatedPnl
        {
            get { return decimal.MaxValue; }
        }

        public override decimal MinEstimatedPnl
        {
            get { return 0.001m; }
        }

        protected override decimal EffectiveMinDistance
        {
            // A missing minimum distance counts as zero.
            get { return MinDistance ?? 0; }
        }

        public override bool IsStop
        {
            get { return false; }
        }

        public override bool IsBuy
        {
            get { return base.IsBuy; }
            set
            {
                base.IsBuy = value;
                // On a knockout market only the max price shows, whatever the side; otherwise a
                // buy shows the min price and a sell shows the max price.
                IsMaxPriceVisible = Market.IsKnockout || !value;
                IsMinPriceVisible = !Market.IsKnockout && value;
            }
        }

        public LimitOrderSettingsViewModel(ApiMarketInformationDTO market, IDataFormatter dataFormatter, IPropertyRegistry propertyRegistry, ILocalizationRegistry localizationRegistry, IEventAggregator eventAggregator, PriceDTO quote, decimal? parentTriggerPrice, bool isEntryOrder, ITradingCalculationsService calculationsService, IAttachedOrderStrategy attachedOrderStrategy, SolnoTix.Services.Portfolio.IMoneyService moneyService)
            : base(market, dataFormatter, localizationRegistry, propertyRegistry, eventAggregator, quote, parentTriggerPrice, isEntryOrder, calculationsService, attachedOrderStrategy, moneyService)
        {
        }

        public override GatewayStopLimitOrderDTO CreateGatewayStopLimitOrder()
        {
            var createGatewayStopLimitOrder = base.CreateGatewayStopLimitOrder();
            // Knockout conversion needs a quote and a points value; without them the plain trigger
            // price is used below.
            if (Market.IsKnockout && Quote != null && Points.HasValue)
            {
                // When an existing order is updated, points are recomputed from the current
                // trigger price against the knockout price at the stored level.
                if (IsUpdateOrder && TriggerPrice.HasValue && KnockoutLevel.HasValue)
                {
                    // Up knockouts price from the offer and the others from the bid.
                    var qp = Market.KnockoutInfo.IsUp() ? Quote.Offer : Quote.Bid;
                    var koPrice = Calculator.ComputeKnockoutPrice(Market, KnockoutLevel.Value, qp);
                    var points = Calculator.ComputeKoPointsFromKoPrice(TriggerPrice.Value, koPrice, IsStop);
                    createGatewayStopLimitOrder.TriggerPrice = Calculator.ComputeUnderlyingPriceFromKoPrice(Market, Quote, points, false);
                }
                else
                {
                    createGatewayStopLimitOrder.TriggerPrice = Calculator.ComputeUnderlyingPriceFromKoPrice(Market, Quote, Points.Value, false);
                }
                // Direction follows the knockout side, not IsBuy: Sell for up and Buy otherwise.
                createGatewayStopLimitOrder.Direction = Market.KnockoutInfo.IsUp() ? SolnoTix.Enums.OrderDirection.Sell : SolnoTix.Enums.OrderDirection.Buy;
            }
            else
            {
                // Non-knockout orders send the trigger price unchanged, and it may be null.
                createGatewayStopLimitOrder.TriggerPrice = TriggerPrice;
            }

            return createGatewayStopLimitOrder;
        }
    }
}
