/*
 * Provides static arithmetic for orders and markets: net position from buy and sell amounts,
 * conversions between prices and points, knockout level, price and premium calculations, and
 * checks of order prices against minimum-distance bands. The price checks start from
 * GetMinDistanceInTicks, which reads the market's regular or guaranteed minimum distance and turns
 * percentage units into points from a parent price. The range methods then shift a quote's point
 * value by that distance and convert it back with the instrument's ToPrice. The class keeps no
 * state, so its methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Algo.Interfaces;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using Distance = SolnoTix.Enums.DistanceUnit;
using OrderDirection = SolnoTix.Enums.OrderDirection;

namespace SolnoTix
{
    public static class Calculator
    {
        /// <summary>
        /// Buys count as positive and sells as negative, so buys of 5 and 3 with a sell of 4 give
        /// 4; an empty sequence gives 0.
        /// </summary>
        public static decimal GetNetAmount(this IEnumerable<IBasicOrderDetails> orders)
        {
            return orders.Sum(e => e.IsBuy ? e.Amount : -e.Amount);
        }

        /// <summary>
        /// Every direction other than Buy subtracts, so a quantity of 2 moves a net of 10 to 12 for
        /// a buy and to 8 otherwise.
        /// </summary>
        public static decimal GetNetAmount(this decimal netAmount, OrderDirection direction, decimal quantity)
        {
            return direction == OrderDirection.Buy ? netAmount + quantity : netAmount - quantity;
        }

        /// <summary>
        /// Single-order form of the sequence overload, with the same signs, so a running net can be
        /// updated one order at a time.
        /// </summary>
        public static decimal GetNetAmount(this decimal netAmount, IBasicOrderDetails order)
        {
            return order.IsBuy ? netAmount + order.Amount : netAmount - order.Amount;
        }

        /// <summary>
        /// The point distance is divided by betPer times quantityConversionFactor, then by
        /// trailingStopConversionFactor; a zero in either divisor throws DivideByZeroException.
        /// Example: a distance of 50 points, betPer 2 and both factors 1 give 25.
        /// </summary>
        public static decimal ComputePipPointPnl(decimal price1, decimal price2, decimal pointFactor, decimal betPer, decimal quantityConversionFactor, decimal trailingStopConversionFactor)
        {
            var distancePoints = ComputePriceDistinction(price1, price2, pointFactor);

            var conversionFactor = decimal.One / (betPer * quantityConversionFactor);

            return distancePoints * conversionFactor / trailingStopConversionFactor;
        }

        /// <summary>
        /// Each price's whole part is scaled by pointFactor/100 while its fractional part is kept
        /// unscaled, and the second price is subtracted from the first. Example with pointFactor
        /// 200: 12.5 becomes 24.5, 10.25 becomes 20.25, and the result is 4.25. The result is
        /// positive when price1 is higher.
        /// </summary>
        private static decimal ComputePriceDistinction(decimal price1, decimal price2, decimal pointFactor)
        {
            return decimal.Truncate(price1) * pointFactor / 100 + (price1 - decimal.Truncate(price1)) -
                   (decimal.Truncate(price2) * pointFactor / 100 + (price2 - decimal.Truncate(price2)));
        }

        /// <summary>
        /// Stop orders reverse the sign. Example: open 100 and knockout price 110 give 10 for a
        /// non-stop and -10 for a stop.
        /// </summary>
        public static decimal ComputeKoPointsFromKoPrice(decimal koPrice, decimal openPrice, bool isStop)
        {
            return !isStop ? koPrice - openPrice : openPrice - koPrice;
        }

        /// <summary>
        /// Inverse of ComputeKoPointsFromKoPrice for the same isStop flag: for a stop, 100 - (100 -
        /// 110) returns 110.
        /// </summary>
        public static decimal ComputeKoPriceFromKoPoints(decimal koPoints, decimal openPrice, bool isStop)
        {
            return !isStop ? openPrice + koPoints : openPrice - koPoints;
        }

        public static decimal ComputeUnderlyingPriceFromKoPrice(IMarket instrument, ITick qoute, decimal points, bool isStop)
        {
            // Bull markets start from the Ask and all others from the Bid; a missing BetPer counts
            // as 1.
            bool isFxJpyMarket = instrument.IsFxJpyMarket;
            int pointFactor = instrument.PointFactorDivisor;
            var isUp = instrument.KnockoutInfo.BullBear == BullBear.Bull;
            var price = isUp ? qoute.Ask : qoute.Bid;
            var betPer = instrument.BetPer ?? decimal.One;

            // The index-market test comes first, so knockout index markets use the points as raw
            // price units and never apply betPer or pointFactor, even when the market is also FX
            // JPY.
            if (instrument.IsKoIndexMarket)
            {
                return CalculateUnderlyingPriceForKnockoutIndexMarket(isUp, isStop, price, points);
            }

            if (!isFxJpyMarket)
            {
                return CalculateNonJpyUnderlyingFromKo(price, points, betPer, isUp, isStop);
            }

            return CalculateJpyUnderlyingFromKo(price, points, pointFactor, isUp, isStop);
        }

        /// <summary>
        /// A bull limit adds the points and a bull stop subtracts them; bear markets reverse both.
        /// </summary>
        private static decimal CalculateUnderlyingPriceForKnockoutIndexMarket(bool isUp, bool isStop, decimal price, decimal points)
        {
            if (isUp)
            {
                return !isStop ? price + points : price - points;
            }

            return !isStop ? price - points : price + points;
        }

        /// <summary>
        /// Points are divided by pointFactor before the shift. Example: price 150, 50 points and
        /// pointFactor 100 give 150.5 for a bull limit; a pointFactor of 0 throws.
        /// </summary>
        private static decimal CalculateJpyUnderlyingFromKo(decimal price, decimal points, int pointFactor, bool isUp, bool isStop)
        {
            if (isUp)
            {
                return !isStop ? price + (points / pointFactor) : price - (points / pointFactor);
            }

            return !isStop ? price - (points / pointFactor) : price + (points / pointFactor);
        }

        /// <summary>
        /// Points are multiplied by betPer before the shift. Example: price 1.2, 0.005 points and
        /// betPer 2 give 1.21 for a bull limit.
        /// </summary>
        private static decimal CalculateNonJpyUnderlyingFromKo(decimal price, decimal points, decimal betPer, bool isUp, bool isStop)
        {
            if (isUp)
            {
                return !isStop ? price + (points * betPer) : price - (points * betPer);
            }

            return !isStop ? price - (points * betPer) : price + (points * betPer);
        }

        /// <summary>
        /// Undoes ComputeKnockoutPrice before its rounding. A non-JPY bull market with level 100
        /// and betPer 2 maps a knockout price of 2.5 back to 105.
        /// </summary>
        public static decimal ComputePriceFromKnockout(IMarket instrument, decimal knockoutLevel, decimal koPrice)
        {
            bool isFxJpyMarket = instrument.IsFxJpyMarket;
            int pointFactor = instrument.PointFactorDivisor;
            var isUp = instrument.KnockoutInfo.BullBear == BullBear.Bull;
            var betPer = instrument.BetPer ?? decimal.One;

            if (!isFxJpyMarket)
            {
                return CalculateNonJpyPriceFromKnockout(koPrice, knockoutLevel, isUp, betPer);
            }

            return CalculateJpyPriceFromKnockout(koPrice, knockoutLevel, isUp, pointFactor);
        }

        private static decimal CalculateJpyPriceFromKnockout(decimal koPrice, decimal koLevel, bool isUp, int pointFactor)
        {
            return !isUp ? koLevel - (koPrice / pointFactor) : koLevel + (koPrice / pointFactor);
        }

        private static decimal CalculateNonJpyPriceFromKnockout(decimal koPrice, decimal koLevel, bool isUp, decimal betPer)
        {
            // Multiplication binds first, so this is koLevel plus or minus koPrice times betPer.
            return !isUp ? koLevel - (koPrice) * betPer : koLevel + (koPrice) * betPer;
        }

        public static decimal ComputeKnockoutPrice(IMarket instrument, decimal knockoutLevel, decimal price)
        {
            bool isFxJpyMarket = instrument.IsFxJpyMarket;
            int pointFactor = instrument.PointFactorDivisor;
            var isUp = instrument.KnockoutInfo.BullBear == BullBear.Bull;
            var betPer = instrument.BetPer ?? decimal.One;

            // For bulls the knockout price is the distance above the level; for bears it is the
            // distance below. Example: a non-JPY bull market with price 105, level 100 and betPer
            // 2 gives 2.5.
            var koPrice = isFxJpyMarket
                ? CalculateKnockoutJpyPrice(price, knockoutLevel, isUp, pointFactor)
                : CalculateKnockoutNonJpyPrice(price, knockoutLevel, isUp, betPer);

            // decimal.Round defaults to banker's rounding, so a midpoint goes to the even digit.
            return decimal.Round(koPrice, instrument.PriceDecimalPlaces);
        }

        /// <summary>
        /// The JPY branch is 100 times the non-JPY one. Example: price 2 and quantity 3 give 600
        /// instead of 6.
        /// </summary>
        public static decimal ComputeKnockoutPremiumRequirement(IMarket instrument, decimal price, decimal quantity)
        {
            return !instrument.IsFxJpyMarket
                ? CalculateKnockoutNonJpyPremiumRequirement(price, quantity)
                : CalculateKnockoutJpyPremiumRequirement(price, quantity);
        }

        private static decimal CalculateKnockoutJpyPremiumRequirement(decimal price, decimal quantity) => (price * quantity) * 100;

        private static decimal CalculateKnockoutNonJpyPremiumRequirement(decimal price, decimal quantity) => price * quantity;

        /// <summary>
        /// Example: a JPY bear market with level 150, price 149.5 and pointFactor 100 gives (150 -
        /// 149.5) * 100 = 50.
        /// </summary>
        private static decimal CalculateKnockoutJpyPrice(decimal price, decimal koLevel, bool isUp, int pointFactor)
        {
            return !isUp ? (koLevel - price) * pointFactor : (price - koLevel) * pointFactor;
        }

        /// <summary>
        /// A betPer of zero throws DivideByZeroException.
        /// </summary>
        private static decimal CalculateKnockoutNonJpyPrice(decimal price, decimal koLevel, bool isUp, decimal betPer)
        {
            return !isUp ? (koLevel - price) / betPer : (price - koLevel) / betPer;
        }

        public static decimal? GetKnockoutLevel(IMarket instrument, decimal price)
        {
            // A null market, or one without knockout info, has no knockout level.
            if (instrument?.KnockoutInfo == null)
            {
                return null;
            }

            // The minimum distance and increment are stored in points and converted to price units
            // before KnockoutRounding.RoundOff uses them with the bull or bear side.
            var minDistance = instrument.ToPrice(instrument.KnockoutInfo.KnockoutMinDistance);
            var increment = instrument.ToPrice(instrument.KnockoutInfo.KnockoutIncrement);

            return KnockoutRounding.RoundOff(minDistance, price, increment, instrument.KnockoutInfo.BullBear);
        }

        /// <summary>
        /// Takes the first element as the seed and appends KnockoutLevels - 1 further levels,
        /// stepping by the knockout increment. Bull markets step down and bear markets step up. The
        /// list is changed in place and returned. Example: [100], increment 5, 3 levels, bull gives
        /// [100, 95, 90]. Elements after the first stay where they are, and new ones go after them.
        /// </summary>
        public static IList<decimal> FillKnockoutLevelList(IList<decimal> list, IMarket instrument)
        {
            // An empty list returns before the market is read, so no seed is needed.
            if (list.Count <= 0)
            {
                return list;
            }

            var bbLevel = list[0];
            var minDistance = instrument.ToPrice(instrument.KnockoutInfo.KnockoutIncrement);
            int knockoutLevelsNumber = instrument.KnockoutInfo.KnockoutLevels;
            BullBear bullBear = instrument.KnockoutInfo.BullBear;

            // A level count of 1 or less adds nothing, and BullBear values other than Bull and
            // Bear fall through the switch without adding.
            for (var i = 1; i < knockoutLevelsNumber; i++)
            {
                switch (bullBear)
                {
                    case BullBear.Bull:
                        bbLevel -= minDistance;
                        list.Add(bbLevel);
                        break;
                    case BullBear.Bear:
                        bbLevel += minDistance;
                        list.Add(bbLevel);
                        break;
                }
            }

            return list;
        }

        /// <summary>
        /// Converts a point count to a price. pointsEachHandle is the number of points in one whole
        /// price unit. Whole units are counted, and the leftover points are multiplied by
        /// betPerFactor to form the fraction. Example: pointFactor 200, betPer 1 and factor 1 give
        /// 2 points per unit, so 4.5 points become 2 whole units plus 0.5, which is 2.5.
        /// </summary>
        public static decimal ToPrice(decimal pointFactor, decimal betPerFactor, decimal trailingStopConversionFactor, decimal points)
        {
            if (points == decimal.Zero)
            {
                return decimal.Zero;
            }

            var pointsEachHandle = pointFactor / (100 * betPerFactor);
            var wholeHandles = decimal.Truncate(points * trailingStopConversionFactor / pointsEachHandle);

            var remainder = (points * trailingStopConversionFactor - wholeHandles * pointsEachHandle) * betPerFactor;

            return wholeHandles + remainder;
        }

        /// <summary>
        /// Prices of zero or less give 0. The whole part is scaled by pointFactor/100 and the
        /// fractional part is not; both are divided by betPerFactor and then by the conversion
        /// factor. Example: 2.5 with pointFactor 200 and the other factors 1 gives 4 + 0.5 = 4.5.
        /// </summary>
        public static decimal ToPoints(decimal pointFactor, decimal betPerFactor, decimal trailingStopConversionFactor, decimal price)
        {
            if (price <= decimal.Zero)
            {
                return decimal.Zero;
            }

            var wholePart = decimal.Truncate(price);
            var fractionalPart = price - wholePart;

            return ((wholePart / betPerFactor * (pointFactor / 100)) + (fractionalPart / betPerFactor)) / trailingStopConversionFactor;
        }

        public static decimal? GetMinDistance(IMarket instrument, bool isGuaranteed, decimal? parentPrice)
        {
            // The nullable overload is chosen here, so ticks is null for a percentage distance
            // when parentPrice is null.
            var ticks = GetMinDistanceInTicks(instrument, isGuaranteed, parentPrice);

            return instrument.ToPrice(ticks);
        }

        /// <summary>
        /// Non-knockout markets get 0, and a missing MinDistance also gives 0. Example: MinDistance
        /// 50, BetPer and the conversion factor missing (so 1), and PointFactorDivisor 100 give 50
        /// / 100 * 100 = 50.
        /// </summary>
        public static decimal GetMinDistanceForKoMarket(IMarket instrument)
        {
            if (!instrument.IsKnockout)
            {
                return decimal.Zero;
            }

            decimal trailingStopConversionFactor = instrument.TrailingStopConversionFactor ?? decimal.One;
            decimal betPerFactor = instrument.BetPer ?? decimal.One;
            int pointFactorDivisor = instrument.PointFactorDivisor;

            return (instrument.MinDistance ?? decimal.Zero) / betPerFactor / trailingStopConversionFactor / 100 * pointFactorDivisor;
        }

        private static decimal GetMinDistanceInTicks(IMarket instrument, bool isGuaranteed, decimal parentPrice)
        {
            // The cast selects the nullable overload instead of recursing. The parent price is
            // always present here, so the result has a value and GetValueOrDefault only unwraps
            // it.
            return GetMinDistanceInTicks(instrument, isGuaranteed, (decimal?)parentPrice).GetValueOrDefault();
        }

        private static decimal? GetMinDistanceInTicks(IMarket instrument, bool isGuaranteed, decimal? parentPrice)
        {
            decimal? ticks = null;

            decimal unitValue;
            DistanceUnit unit;

            // Guaranteed orders use their own distance and unit. Reading .Value throws
            // InvalidOperationException when the chosen distance is missing.
            if (isGuaranteed)
            {
                unitValue = instrument.GuaranteedOrderMinDistance.Value;
                unit = instrument.GuaranteedOrderMinDistanceUnits;
            }
            else
            {
                unitValue = instrument.MinDistance.Value;
                unit = instrument.MinDistanceUnits;
            }

            // A percentage is taken of the parent price expressed in points. Example: 2000 points
            // and 1.5 give 30. Without a parent price the result stays null. Any other unit is
            // used as a point count unchanged.
            if (unit == Distance.Percentage)
            {
                if (parentPrice.HasValue)
                {
                    ticks = instrument.ToPoints(parentPrice.Value) * unitValue / 100;
                }
            }
            else
            {
                ticks = unitValue;
            }

            return ticks;
        }

        public static decimal GetMaxRangeOnCreate(IMarket instrument, ITick quote)
        {
            // Uses non-guaranteed distances, with both prices defaulting to the Ask.
            return GetMaxRangeOnCreate(instrument, quote, false);
        }

        private static decimal GetMaxRangeOnCreate(IMarket instrument, ITick quote, bool isGuaranteed,
            decimal price = -1, decimal parentPrice = -1)
        {
            // -1 marks "not given" for both prices, so an actual price of -1 is treated as the
            // Ask.
            if (price == -1)
            {
                price = quote.Ask;
            }
            if (parentPrice == -1)
            {
                parentPrice = quote.Ask;
            }

            var minDistance = GetMinDistanceInTicks(instrument, isGuaranteed, parentPrice);

            var currentMarketPoints = instrument.ToPoints(price);

            decimal ticks;

            // Spot FX markets with a conversion factor divide the distance by it before adding.
            // Example: Ask at 1000 points and a 20-point distance give ToPrice(1020).
            if (instrument.IsSpotFxMarket)
            {
                if (instrument.TrailingStopConversionFactor != null)
                {
                    ticks = instrument.ToPrice(currentMarketPoints + (minDistance/instrument.TrailingStopConversionFactor.Value));
                }
                else
                {
                    ticks = instrument.ToPrice(currentMarketPoints + minDistance);
                }
            }
            else
            {
                ticks = instrument.ToPrice(currentMarketPoints + minDistance);
            }

            return ticks;
        }

        public static decimal GetMinRangeOnCreate(IMarket instrument, ITick quote)
        {
            return GetMinRangeOnCreate(instrument, quote, false);
        }

        /// <summary>
        /// Mirror of GetMaxRangeOnCreate: the defaults come from the Bid and the distance is
        /// subtracted, giving the lower edge of the band around the quote.
        /// </summary>
        private static decimal GetMinRangeOnCreate(IMarket instrument, ITick quote, bool isGuaranteed,
            decimal price = -1, decimal parentPrice = -1)
        {
            if (price == -1)
            {
                price = quote.Bid;
            }

            if (parentPrice == -1)
            {
                parentPrice = quote.Bid;
            }

            var currentMarketPoints = instrument.ToPoints(price);
            var minDistance = GetMinDistanceInTicks(instrument, isGuaranteed, parentPrice);

            decimal ticks;

            if (instrument.IsSpotFxMarket)
            {
                if (instrument.TrailingStopConversionFactor != null)
                {
                    ticks = instrument.ToPrice(currentMarketPoints - (minDistance/ instrument.TrailingStopConversionFactor.Value));
                }
                else
                {
                    ticks = instrument.ToPrice(currentMarketPoints -  minDistance);
                }
            }
            else
            {
                ticks = instrument.ToPrice(currentMarketPoints - minDistance);
            }

            return ticks;
        }

        /// <summary>
        /// Builds the lowest allowed price for a dragged order; it starts at int.MinValue, meaning
        /// no bound. Sell limits and buy stops take the create upper edge. The attached order
        /// nearest the trigger price is then found among stops for buys and limits for sells. If it
        /// exists, the edge is recomputed from its rate, with the trigger price as parent, and the
        /// higher bound is kept.
        /// </summary>
        private static decimal GetMinRangeOnDrag(IOrderDetails order, IMarket instrument, ITick quote)
        {
            decimal limitRange = int.MinValue, stopRange = limitRange;

            if (!order.IsStopOrder && !order.IsBuy || order.IsStopOrder && order.IsBuy)
            {
                limitRange = GetMaxRangeOnCreate(instrument, quote, order.Guaranteed);
            }

            if (order.IsBuy)
            {
                var rate = order.StopOrders.GetNearestRate(order.TriggerPrice);
                // GetNearestRate returns 0 when there are no attached orders, so this test skips
                // that case.
                if (rate > decimal.Zero)
                {
                    stopRange =  GetMaxRangeOnCreate(instrument, quote, order.Guaranteed, rate, order.TriggerPrice);
                }
            }

            if (!order.IsBuy)
            {
                var rate = order.LimitOrders.GetNearestRate(order.TriggerPrice);
                if (rate > decimal.Zero)
                {
                    stopRange =  GetMaxRangeOnCreate(instrument, quote, order.Guaranteed, rate, order.TriggerPrice);
                }
            }

            if (stopRange > limitRange)
            {
                limitRange = stopRange;
            }

            return limitRange;
        }

        /// <summary>
        /// Mirror of GetMinRangeOnDrag: it starts at int.MaxValue, uses the Bid-side create edge
        /// for buy limits and sell stops, checks limits for buys and stops for sells, and keeps the
        /// lower bound.
        /// </summary>
        private static decimal GetMaxRangeOnDrag(IOrderDetails order, IMarket instrument, ITick quote)
        {
            decimal limitRange = int.MaxValue, stopRange = limitRange;

            if ((!order.IsStopOrder && order.IsBuy) || (order.IsStopOrder && !order.IsBuy))
            {
                limitRange = GetMinRangeOnCreate(instrument, quote, order.Guaranteed);
            }

            if (order.IsBuy)
            {
                var rate = order.LimitOrders.GetNearestRate(order.TriggerPrice);
                if (rate > decimal.Zero)
                {
                    stopRange = GetMinRangeOnCreate(instrument, quote, order.Guaranteed, rate, order.TriggerPrice);
                }
            }

            if (!order.IsBuy)
            {
                var rate = order.StopOrders.GetNearestRate(order.TriggerPrice);
                if (rate > decimal.Zero)
                {
                    stopRange = GetMinRangeOnCreate(instrument, quote, order.Guaranteed, rate, order.TriggerPrice);
                }
            }

            if (stopRange < limitRange)
            {
                limitRange = stopRange;
            }

            return limitRange;
        }

        /// <summary>
        /// Only sell limits and buy stops get a lower bound, the Ask-side create edge; all other
        /// orders keep decimal.MinValue, which leaves them unbounded.
        /// </summary>
        public static decimal GetMinRangedOnEdit(IMarket instrument, ITick quote, bool isStop, bool isBuy)
        {
            decimal minRange = decimal.MinValue;

            if (!isStop && !isBuy || isStop && isBuy)
            {
                minRange =  GetMaxRangeOnCreate(instrument, quote, false);
            }

            return minRange;
        }

        /// <summary>
        /// Only buy limits and sell stops get an upper bound, the Bid-side create edge; all others
        /// keep decimal.MaxValue.
        /// </summary>
        public static decimal GetMaxRangedOnEdit(IMarket instrument, ITick quote, bool isStop, bool isBuy)
        {
            decimal maxRange = decimal.MaxValue;

            if (!isStop && isBuy || isStop && !isBuy)
            {
                maxRange = GetMinRangeOnCreate(instrument, quote, false);
            }

            return maxRange;
        }

        public static decimal GetMinRangeOnAttached(decimal parentPrice, IMarket instrument, ITick quote, bool isGuaranteed, bool isEntryOrder, bool isStop, bool isBuy)
        {
            // Entry orders measure from the given parent price; otherwise a stop measures from the
            // Ask and a limit from the Bid.
            var parenOrderPrice = isEntryOrder ? parentPrice : (isStop ? quote.Ask : quote.Bid);

            if (HasAttachedMinRange(isStop, isBuy))
            {
                var minDistance = GetMinDistanceInTicks(instrument, isGuaranteed, parenOrderPrice);

                // Spot FX shifts the price directly by the distance in GetValueForSpotFx, without
                // converting through points.
                if (instrument.IsSpotFxMarket)
                {
                    return GetValueForSpotFx(parenOrderPrice, minDistance, isBuy, isStop);
                }

                var currentPointValue = instrument.ToPoints(parenOrderPrice);
                return instrument.ToPrice(currentPointValue + minDistance);
            }

            return decimal.MinValue;
        }

        /// <summary>
        /// The min and max tests are complementary, so exactly one applies to any stop and buy
        /// combination.
        /// </summary>
        public static bool HasAttachedMinRange(bool isStop, bool isBuy)
        {
            return !HasAttachedMaxRange(isStop, isBuy);
        }

        public static decimal GetMaxRangeOnAttached(decimal parentPrice, IMarket instrument, ITick quote, bool isGuaranteed,  bool isEntryOrder, bool isStop, bool isBuy)
        {
            // Unlike the min-range case, a stop measures from the Bid and a limit from the Ask.
            var parenOrderPrice = isEntryOrder ? parentPrice : (isStop ? quote.Bid : quote.Ask);

            if (HasAttachedMaxRange(isStop, isBuy))
            {
                var minDistance = GetMinDistanceInTicks(instrument, isGuaranteed, parenOrderPrice);

                if (instrument.IsSpotFxMarket)
                {
                    return GetValueForSpotFx(parenOrderPrice, minDistance, isBuy, isStop);
                }

                var currentPointValue = instrument.ToPoints(parenOrderPrice);
                return instrument.ToPrice(currentPointValue - minDistance);
            }

            return decimal.MaxValue;
        }

        /// <summary>
        /// Sell limits and buy stops add the distance, and sell stops and buy limits subtract it.
        /// These match the min-range and max-range cases of the two attached-range methods.
        /// </summary>
        private static decimal GetValueForSpotFx(decimal price, decimal minDistance, bool isBuy, bool isStop)
        {
            return !isBuy
                ? !isStop ? price + minDistance : price - minDistance
                : !isStop ? price - minDistance : price + minDistance;
        }

        /// <summary>
        /// True for buy limits and sell stops.
        /// </summary>
        public static bool HasAttachedMaxRange(bool isStop, bool isBuy)
        {
            return (isBuy && !isStop) || (!isBuy && isStop);
        }

        public static bool IsPriceValidDrag(IOrderDetails order, IMarket instrument, ITick quote, decimal price)
        {
            var minRange = GetMinRangeOnDrag(order, instrument, quote);
            var maxRange = GetMaxRangeOnDrag(order, instrument, quote);
            // Both ends are inclusive.
            return price >= minRange && price <= maxRange;
        }

        public static bool IsPriceValidOnEdit(IMarket instrument, ITick quote, bool isStop, bool isBuy, decimal price)
        {
            var minRange = GetMinRangedOnEdit(instrument, quote, isStop, isBuy);
            var maxRange = GetMaxRangedOnEdit(instrument, quote, isStop, isBuy);
            return price >= minRange && price <= maxRange;
        }

        public static bool IsPriceValidOnCreate(IMarket instrument, ITick quote, decimal price)
        {
            var minRange = GetMinRangeOnCreate(instrument, quote);
            var maxRange = GetMaxRangeOnCreate(instrument, quote);
            // A new price is valid only outside the band around the quote: at or below the
            // Bid-side edge or at or above the Ask-side edge.
            return price <= minRange || price >= maxRange;
        }

        public static bool IsPriceValidAttached(bool isBuyParentOrder, bool isLimit, bool isEntryOrder, IMarket instrument,
            ITick quote, decimal parentPrice, decimal price, bool isGuaranteed)
        {
            // Without a market there is nothing to check, so the price is accepted.
            if (instrument == null)
            {
                return true;
            }

            // The attached order is treated as a stop when it is not a limit, and as trading
            // opposite the parent, hence the negated flags. Both limits are computed, but only the
            // one that applies to this combination is compared.
            var maxLimit = GetMaxRangeOnAttached(parentPrice, instrument, quote, isGuaranteed, isEntryOrder, !isLimit, !isBuyParentOrder);

            if (HasAttachedMaxRange(!isLimit, !isBuyParentOrder))
            {
                if (instrument.IsGreater(price, maxLimit))
                {
                    return false;
                }
            }

            var minLimit = GetMinRangeOnAttached(parentPrice, instrument, quote, isGuaranteed, isEntryOrder, !isLimit, !isBuyParentOrder);

            if (HasAttachedMinRange(!isLimit, !isBuyParentOrder))
            {
                if (instrument.IsLess(price, minLimit))
                {
                    return false;
                }
            }

            return true;
        }

        private static decimal GetNearestRate(this IEnumerable<IAttachedOrderDetailsBase> list, decimal price)
        {
            // Orders attached orders by absolute distance from the price; OrderBy is stable, so
            // among equal distances the first in the sequence wins. An empty sequence gives 0.
            var sortedList = list.OrderBy(e => Math.Abs(e.TriggerPrice - price)).ToArray();
            return sortedList.Length > 0 ? sortedList[0].TriggerPrice : decimal.Zero;
        }
    }
}
