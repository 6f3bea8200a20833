/*
 * Converts between prices, points and profit or loss for a market, using its PointFactorDivisor,
 * BetPer, QuantityConversionFactor and TrailingStopConversionFactor, and merges positions into one
 * AmalgamatedPosition. Prices map to a points scale where each whole unit counts
 * PointFactorDivisor/100 and the fraction counts at face value. CalculatePointsFromPrice and
 * CalculatePriceFromPoints invert each other on that scale, and ComputePnl and ComputePipPointPnl
 * share it through ComputePriceDistinction. Minimum distance, attached-order ranges and knockout
 * prices are delegated to Calculator. The only state is the logger, used when a PnL computation
 * fails.
 */
using IxneDor.Algo.Interfaces;
using IxneDor.Logging;
using SolnoTix.Interfaces;
using System;
using System.Linq;

namespace SolnoTix
{
    public class TradingCalculationsService : ITradingCalculationsService
    {
        /// <summary>
        /// Receives the warning written by HandleCalculationException; no other method uses it.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Returns the distance from tradePrice to orderPrice on the points scale, divided by
        /// BetPer and TrailingStopConversionFactor, each taken as 1 when null. With divisor 10000,
        /// going from 1.5 to 2.25 gives one whole unit worth 100 plus the fraction 0.75, so 99.75.
        /// A zero divisor or factor throws DivideByZeroException.
        /// </summary>
        public decimal CalculatePointsFromPrice(
            IMarket market,
            decimal tradePrice,
            decimal orderPrice,
            bool isBuy,
            bool isStop)
        {
            var truncPrice = Math.Truncate(orderPrice);
            var truncTradePrice = Math.Truncate(tradePrice);
            var divisor = market.PointFactorDivisor;

            var betPer = market.BetPer ?? 1;
            var trailingStopConversionFactor = market.TrailingStopConversionFactor ?? 1;

            // A buy limit or a sell stop keeps the sign of orderPrice minus tradePrice; a buy stop
            // or a sell limit flips it.
            var direction = isStop ? (isBuy ? -1 : 1) : (isBuy ? 1 : -1);

            return direction * (((orderPrice - truncPrice) / divisor * 100) + truncPrice - (
                (tradePrice - truncTradePrice) / divisor * 100 + truncTradePrice)) / 100
                * divisor / betPer / trailingStopConversionFactor;
        }

        /// <summary>
        /// Moves currentPrice by the points, scaled by BetPer and TrailingStopConversionFactor, and
        /// so undoes CalculatePointsFromPrice for the same market, side and order type. Take
        /// divisor 10000, price 1.5 and 99.75 points on a buy limit. The fraction 0.5 becomes
        /// 0.005, adding 0.9975 gives 1.0025 and a new value of 2.0025. The remainder 0.0025 is
        /// rescaled back to 0.25, so the result is 2.25.
        /// </summary>
        public decimal? CalculatePriceFromPoints(
            decimal points,
            IMarket market,
            decimal currentPrice,
            bool isBuy,
            bool isStop)
        {
            var divisor = market.PointFactorDivisor;
            var quantityFactor = market.BetPer ?? 1;
            var trailingStopConversionFactor = market.TrailingStopConversionFactor ?? 1;

            // These signs are the reverse of CalculatePointsFromPrice and the change is subtracted
            // below. A buy limit or sell stop therefore adds the points, and a buy stop or sell
            // limit takes them away.
            var direction = isStop ? (!isBuy ? -1 : 1) : (!isBuy ? 1 : -1);

            var currentDecimalPart = (currentPrice - Math.Truncate(currentPrice)) * 100 / divisor;

            var change = direction * points * quantityFactor * trailingStopConversionFactor * 100 / divisor;

            var currentDecimalPartUpdated = currentDecimalPart - change;

            var newNotRoundedPrice = Math.Truncate(currentPrice) + currentDecimalPartUpdated;

            // The value is split again after the move so that a fraction that crossed a whole
            // unit, in either direction, is rescaled against the new whole part.
            var remainder = (newNotRoundedPrice - Math.Truncate(newNotRoundedPrice));

            return Math.Truncate(newNotRoundedPrice) + remainder * divisor * 0.01m;
        }

        /// <summary>
        /// Estimates profit or loss from moving tradePrice to orderPrice. It takes the points-scale
        /// distance times quantity, divided by BetPer and QuantityConversionFactor. Neither factor
        /// is defaulted here, so if either is null the lifted arithmetic returns null.
        /// </summary>
        public decimal? CalculateEstimatedPnl(
            IMarket market,
            bool isBuy,
            decimal tradePrice,
            decimal quantity,
            bool isStop,
            decimal orderPrice)
        {
            var divisor = market.PointFactorDivisor;
            var quantityConversionFactor = market.QuantityConversionFactor;
            var trailingStopConversionFactor = market.TrailingStopConversionFactor ?? 1;
            var betPer = market.BetPer;

            var orderTruncPrice = Math.Truncate(orderPrice);
            var tradeTruncPrice = Math.Truncate(tradePrice);

            var priceDistinction =
                ((orderPrice - orderTruncPrice) / divisor * 100 + orderTruncPrice
                     - ((tradePrice - tradeTruncPrice) / divisor * 100 + tradeTruncPrice)) / 100 * divisor;

            var result = priceDistinction
                / betPer / trailingStopConversionFactor
                * (-quantity) / quantityConversionFactor * trailingStopConversionFactor;

            // The two factors multiply to -1 for a buy and 1 for a sell, whatever isStop is. With
            // the negated quantity, divisor 100, 10.50 to 10.75, quantity 10 and all factors 1
            // give 2.5 for a buy and -2.5 for a sell.
            decimal directionForThisCondition = isBuy && !isStop || !isBuy && !isStop ? -1 : 1;
            decimal directionForSecondCondition = isBuy && isStop || !isBuy && !isStop ? -1 : 1;

            return result * directionForSecondCondition * directionForThisCondition;
        }

        /// <summary>
        /// Computes profitLoss / quantity × QuantityConversionFactor /
        /// TrailingStopConversionFactor. A zero quantity returns null instead of dividing, and a
        /// null QuantityConversionFactor also yields null.
        /// </summary>
        public decimal? CalculatePointsFromPnl(
            decimal profitLoss,
            IMarket market,
            decimal quantity,
            bool isBuy,
            bool isStop)
        {
            if (quantity == decimal.Zero)
            {
                return null;
            }

            var trailingStopConversionFactor = market.TrailingStopConversionFactor ?? 1;
            var quantityConversionFactor = market.QuantityConversionFactor;

            var stopDirection = 1;
            var buyDirection = 1;
            if (isBuy)
            {
                buyDirection = -1;
                if (!isStop)
                {
                    stopDirection = -1;
                }
            }
            else if (isStop)
            {
                stopDirection = -1;
            }

            // The product is -1 for any stop and 1 for any limit, whichever the side. PnL 50 over
            // quantity 10 with factors 1 therefore gives 5 for a limit and -5 for a stop.
            decimal direction = buyDirection * stopDirection;

            return direction * (profitLoss / quantity * quantityConversionFactor / trailingStopConversionFactor);
        }

        /// <summary>
        /// Folds positions on one market into one view. The first position seeds IsBuy and the
        /// knockout level, so an empty array throws at positions[0]. NetSum and equity add buys and
        /// subtract sells, except on a knockout market, where every amount is added. OpenPrice is
        /// the amount-weighted mean TriggerPrice over both sides. Buy 3 at 100 and sell 1 at 104
        /// give NetSum 2, IsBuy null and OpenPrice 404 / 4 = 101.
        /// </summary>
        public AmalgamatedPosition AmalgamatePositions(
            IPositionDetails[] positions,
            IMarket market)
        {
            decimal sum = 0, openPriceSum = 0;

            var aggregatedPosition = new AmalgamatedPosition
            {
                NetSum = decimal.Zero,
                IsBuy = positions[0].IsBuy
            };

            // Equity is totalled in a new Money built on a copy of the first currency found, so no
            // position's own Money changes. If no position has equity, OpenTradeEquity stays null
            // and nothing is summed.
            var currency = positions.FirstOrDefault(x => x.OpenTradeEquity != null)?.OpenTradeEquity?.Currency;
            if (currency != null)
            {
                aggregatedPosition.OpenTradeEquity = new Money(decimal.Zero, new Currency(currency.Id, currency.IsoCode, currency.Precision));
            }

            if (market.IsKnockout)
            {
                decimal totalLevelWeightedToQuantity = 0;
                // Every position is priced against the first position's knockout level. When that
                // level is null, KnockoutOpenPrice stays null.
                aggregatedPosition.KnockoutLevel = positions[0].KnockoutLevel;

                if (aggregatedPosition.KnockoutLevel != null)
                {
                    foreach (var positionDetail in positions)
                    {
                        var koPrice = Calculator.ComputeKnockoutPrice(
                            market, 
                            aggregatedPosition.KnockoutLevel.Value,
                            positionDetail.TriggerPrice);

                        sum += positionDetail.Amount;
                        totalLevelWeightedToQuantity += koPrice * positionDetail.Amount;
                    }

                    // Amount-weighted mean of the knockout prices; amounts that sum to zero throw
                    // DivideByZeroException.
                    aggregatedPosition.KnockoutOpenPrice = totalLevelWeightedToQuantity / sum;
                }
            }

            // sum still holds the knockout pass total and must be cleared before the open-price
            // average.
            sum = decimal.Zero;
            openPriceSum = decimal.Zero;
            foreach (var positionDetail in positions)
            {
                // Once any side differs from the first, IsBuy stays null for the rest of the loop.
                if (aggregatedPosition.IsBuy != null && aggregatedPosition.IsBuy != positionDetail.IsBuy)
                {
                    aggregatedPosition.IsBuy = null;
                }
                if (positionDetail.IsBuy || market.IsKnockout)
                {
                    aggregatedPosition.NetSum += positionDetail.Amount;
                    if (positionDetail.OpenTradeEquity != null && aggregatedPosition.OpenTradeEquity != null)
                    {
                        aggregatedPosition.OpenTradeEquity.Value += positionDetail.OpenTradeEquity.Value;
                    }
                }
                else
                {
                    aggregatedPosition.NetSum -= positionDetail.Amount;
                    if (positionDetail.OpenTradeEquity != null && aggregatedPosition.OpenTradeEquity != null)
                    {
                        aggregatedPosition.OpenTradeEquity.Value -= positionDetail.OpenTradeEquity.Value;
                    }
                }

                sum += positionDetail.Amount;
                openPriceSum += positionDetail.TriggerPrice * positionDetail.Amount;
            }

            // As above, amounts that sum to zero make this division throw.
            aggregatedPosition.OpenPrice = openPriceSum / sum;
            return aggregatedPosition;
        }

        public decimal? GetMinDistance(IMarket instrument, bool isGuaranteed, decimal? parentPrice)
        {
            return Calculator.GetMinDistance(instrument, isGuaranteed, parentPrice);
        }

        public bool IsPriceValidAttached(
            bool isBuyParentOrder,
            bool isLimit,
            bool isEntryOrder,
            IMarket instrument,
            ITick quote,
            decimal parentPrice,
            decimal price,
            bool isGuaranteed)
        {
            bool isValid = Calculator.IsPriceValidAttached(
                isBuyParentOrder,
                isLimit,
                isEntryOrder,
                instrument,
                quote,
                parentPrice,
                price,
                isGuaranteed);
           
            // For a Bear knockout market the delegated check is inverted. A non-knockout market or
            // a null KnockoutInfo keeps Calculator's answer.
            return instrument.IsKnockout && (instrument.KnockoutInfo?.BullBear == Enums.BullBear.Bear) ? !isValid : isValid;
        }

        public decimal GetMaxRangeOnAttached(
            decimal parentPrice,
            IMarket instrument,
            ITick quote,
            bool isGuaranteed,
            bool isEntryOrder,
            bool isStop,
            bool isBuy)
        {
            return Calculator.GetMaxRangeOnAttached(parentPrice, instrument, quote, isGuaranteed, isEntryOrder, isStop, isBuy);
        }

        public decimal GetMinRangeOnAttached(
            decimal parentPrice,
            IMarket instrument,
            ITick quote,
            bool isGuaranteed,
            bool isEntryOrder,
            bool isStop,
            bool isBuy)
        {
            return Calculator.GetMinRangeOnAttached(parentPrice, instrument, quote, isGuaranteed, isEntryOrder, isStop, isBuy);
        }

        public decimal? CalculateBreakevenPrice(
            decimal buyQuantity,
            decimal avgBuyPrice,
            decimal sellQuantity,
            decimal avgSellPrice)
        {
            // Equal quantities leave no net position, so the method returns null instead of
            // dividing by zero. Buy 4 at 100 and sell 2 at 110 give (400 - 220) / 2 = 90.
            if (buyQuantity == sellQuantity)
            {
                return null;
            }

            return (buyQuantity * avgBuyPrice - sellQuantity * avgSellPrice) / (buyQuantity - sellQuantity);
        }

        /// <summary>
        /// A null BetPer or QuantityConversionFactor counts as 1. Any exception, such as division
        /// by zero when their product is zero, is logged and rethrown as InvalidOperationException,
        /// with the market settings and the original as inner exception.
        /// </summary>
        public decimal ComputePnl(IMarket instrument, decimal price1, decimal price2, decimal quantity)
        {
            try
            {
                decimal pointFactor = instrument.PointFactorDivisor;
                decimal betPer = instrument.BetPer ?? 1;
                decimal quantityConversionFactor = instrument.QuantityConversionFactor ?? 1;
                return ComputePnl(price1, price2, quantity, pointFactor, betPer, quantityConversionFactor);
            }
            catch (Exception ex)
            {
                throw HandleCalculationException(ex, instrument);
            }
        }

        /// <summary>
        /// Points-scale difference price1 - price2, times quantity, divided by BetPer ×
        /// QuantityConversionFactor. pointFactor 100, 10.75 against 10.50, quantity 10 and both
        /// factors 1 give 2.5.
        /// </summary>
        internal static decimal ComputePnl(decimal price1, decimal price2, decimal quantity, decimal pointFactor, decimal betPer, decimal quantityConversionFactor)
        {
            return ComputePriceDistinction(price1, price2, pointFactor)
                * quantity * (decimal.One / (betPer * quantityConversionFactor));
        }

        /// <summary>
        /// Per-unit form of ComputePnl: it takes no quantity and also divides by
        /// TrailingStopConversionFactor.
        /// </summary>
        public decimal ComputePipPointPnl(IMarket instrument, decimal price1, decimal price2)
        {
            int defaultTrailingStopConversionFactor = 1;

            try
            {
                // A zero factor becomes 1. A null factor fails the zero test, stays null and is
                // turned into 1 by the coalesce below.
                var trailingStopConversionFactor = (instrument.TrailingStopConversionFactor == default(decimal)) ? defaultTrailingStopConversionFactor : instrument.TrailingStopConversionFactor;
                decimal pointFactor = instrument.PointFactorDivisor;
                decimal betPer = instrument.BetPer ?? 1;
                decimal quantityConversionFactor = instrument.QuantityConversionFactor ?? 1;
                return ComputePipPointPnl(price1, price2, pointFactor, betPer, quantityConversionFactor, trailingStopConversionFactor ?? 1);
            }
            catch (Exception ex)
            {
                throw HandleCalculationException(ex, instrument);
            }
        }

        /// <summary>
        /// pointFactor 100, 10.75 against 10.50 and all factors 1 give 0.25.
        /// </summary>
        internal static decimal ComputePipPointPnl(decimal price1, decimal price2, decimal pointFactor, decimal betPer, decimal quantityConversionFactor, decimal trailingStopConversionFactor)
        {
            return ComputePriceDistinction(price1, price2, pointFactor)
                * (decimal.One / (betPer * quantityConversionFactor)) / trailingStopConversionFactor;
        }

        /// <summary>
        /// Maps each price to whole part × pointFactor / 100 plus fraction, then subtracts. With
        /// pointFactor 10000, 2.25 and 1.5 give 200.25 - 100.5 = 99.75.
        /// </summary>
        private static decimal ComputePriceDistinction(decimal price1, decimal price2, decimal pointFactor)
        {
            return decimal.Truncate(price1) * pointFactor / 100 + (price1 - decimal.Truncate(price1))
                - (decimal.Truncate(price2) * pointFactor / 100 + (price2 - decimal.Truncate(price2)));
        }


        /// <summary>
        /// Builds the message from the market's name, id and the settings the formulas divide by,
        /// then logs it with the exception. It returns rather than throws, so each catch block
        /// throws it and keeps the original as inner exception.
        /// </summary>
        private Exception HandleCalculationException(Exception ex, IMarket instrument)
        {
            var errorMessage = string.Format("Invalid configured market: {0}  id={1} \n" +
                                             " PFD={2} BP={3} PDP={4} QCF={5}",
                instrument.Name, instrument.MarketId,
                instrument.PointFactorDivisor,
                instrument.BetPer,
                instrument.PriceDecimalPlaces,
                instrument.QuantityConversionFactor);

            _logger.Warning("{0}\n{1}", errorMessage, ex);
            return new InvalidOperationException(errorMessage, ex);
        }

        public TradingCalculationsService(ILogger logger)
        {
            _logger = logger;
        }
    }
}
