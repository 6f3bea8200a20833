/*
 * Converts between order-related enums and two sets of string constants, the service's own and the
 * DMA ones. Parsing methods compare the input with each constant in turn using ordinal,
 * case-insensitive comparison, return the first match and otherwise fall back to a fixed default,
 * so unknown, empty or null text never throws. Formatting methods map enum values back to those
 * constants and return null for values they do not list, except ToStringValue for directions,
 * which writes anything but Sell as Buy. Pairs of methods are meant to round-trip, but unmatched
 * values collapse onto each method's default.
 */
using SolnoTix.Enums;
using SolnoTix.Services.DataObjects.Constants;
using System;

namespace SolnoTix.Services.Enums
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Parses the service's applicability text; text that matches neither the GoodForDay nor
        /// the GoodTillDate constant, including null, becomes GoodTillCancelled.
        /// </summary>
        public static OrderApplicability ToApplicability(this string value)
        {
            if (string.Compare(OrderApplicabilities.GoodForDay, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderApplicability.GoodForDay;
            }

            if (string.Compare(OrderApplicabilities.GoodTillDate, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderApplicability.GoodTillDate;
            }
            return OrderApplicability.GoodTillCancelled;
        }

        /// <summary>
        /// Parses DMA time-in-force text; unmatched text also gives GoodTillCancelled, the same
        /// result as an explicit match on its constant.
        /// </summary>
        public static OrderApplicability FromDmaTimeInForce(this string value)
        {
            if (string.Compare(DmaOrderApplicabilities.GoodTillCancelled, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderApplicability.GoodTillCancelled;
            }

            if (string.Compare(DmaOrderApplicabilities.GoodForDay, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderApplicability.GoodForDay;
            }

            if (string.Compare(DmaOrderApplicabilities.GoodTillDate, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderApplicability.GoodTillDate;
            }

            return OrderApplicability.GoodTillCancelled;
        }

        /// <summary>
        /// Only the DMA stop and limit strings are recognized; all other text gives
        /// OrderType.Undefined, which ToDmaOrderType turns back into null.
        /// </summary>
        public static OrderType FromDmaOrderType(this string value)
        {
            if (string.Compare(DmaOrderTypes.Stop, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderType.Stop;
            }

            if (string.Compare(DmaOrderTypes.Limit, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderType.Limit;
            }

            return OrderType.Undefined;
        }

        /// <summary>
        /// Unmatched DMA side text defaults to Sell, whereas ToDirection defaults unmatched text to
        /// Buy.
        /// </summary>
        public static OrderDirection FromDmaBuySell(this string value)
        {
            if (string.Compare(DmaOrderDirections.Sell, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderDirection.Sell;
            }

            if (string.Compare(DmaOrderDirections.Buy, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderDirection.Buy;
            }

            return OrderDirection.Sell;
        }

        /// <summary>
        /// Text matching none of the eight checked constants gives New; ToDmaOrderStatus writes New
        /// back as the DmaOrderStatuses.New constant.
        /// </summary>
        public static DmaOrderStatus FromDmaOrderStatus(this string value)
        {
            if (string.Compare(DmaOrderStatuses.PartiallyFilled, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return DmaOrderStatus.PartiallyFilled;
            }

            if (string.Compare(DmaOrderStatuses.Filled, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return DmaOrderStatus.Filled;
            }

            if (string.Compare(DmaOrderStatuses.Canceled, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return DmaOrderStatus.Canceled;
            }

            if (string.Compare(DmaOrderStatuses.PendingCancel, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return DmaOrderStatus.PendingCancel;
            }

            if (string.Compare(DmaOrderStatuses.Rejected, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return DmaOrderStatus.Rejected;
            }

            if (string.Compare(DmaOrderStatuses.PendingNew, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return DmaOrderStatus.PendingNew;
            }

            if (string.Compare(DmaOrderStatuses.Expired, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return DmaOrderStatus.Expired;
            }
            if (string.Compare(DmaOrderStatuses.PendingReplace, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return DmaOrderStatus.PendingReplace;
            }

            return DmaOrderStatus.New;
        }

        /// <summary>
        /// Parses the service's order status text; unknown text gives Accepted, the same as a match
        /// on the Accepted constant.
        /// </summary>
        public static OrderStatus ToOrderStatus(this string value)
        {
            if (string.Compare(OrderStatuses.Accepted, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderStatus.Accepted;
            }

            if (string.Compare(OrderStatuses.Pending, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderStatus.Pending;
            }

            if (string.Compare(OrderStatuses.Open, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderStatus.Open;
            }

            if (string.Compare(OrderStatuses.Cancelled, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderStatus.Cancelled;
            }

            if (string.Compare(OrderStatuses.Rejected, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderStatus.Rejected;
            }

            if (string.Compare(OrderStatuses.Suspended, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderStatus.Suspended;
            }

            // Yellow card accepts two spellings, the plain constant and its WithSpace variant,
            // both giving the same enum value.
            if (string.Compare(OrderStatuses.YellowCard, value, StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(OrderStatuses.YellowCardWithSpace, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderStatus.YellowCard;
            }

            if (string.Compare(OrderStatuses.Closed, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderStatus.Closed;
            }

            // Red card uses the same two-spelling match as yellow card.
            if (string.Compare(OrderStatuses.RedCard, value, StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(OrderStatuses.RedCardWithSpace, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderStatus.RedCard;
            }

            if (string.Compare(OrderStatuses.Triggered, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderStatus.Triggered;
            }

            return OrderStatus.Accepted;
        }

        /// <summary>
        /// The Trader constant maps to OrderType.Trade, and unknown text also gives Trade, so this
        /// never returns Undefined.
        /// </summary>
        public static OrderType ToOrderType(this string value)
        {
            if (string.Compare(OrderTypes.Trader, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderType.Trade;
            }

            if (string.Compare(OrderTypes.Limit, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderType.Limit;
            }

            if (string.Compare(OrderTypes.Stop, value, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderType.Stop;
            }

            return OrderType.Trade;
        }
        /// <summary>
        /// Formats an applicability as DMA time-in-force text; a value outside the three listed
        /// gives null.
        /// </summary>
        public static string ToTimeInForce(this OrderApplicability value)
        {
            switch (value)
            {
                case OrderApplicability.GoodForDay:
                    return DmaOrderApplicabilities.GoodForDay;
                case OrderApplicability.GoodTillCancelled:
                    return DmaOrderApplicabilities.GoodTillCancelled;
                case OrderApplicability.GoodTillDate:
                    return DmaOrderApplicabilities.GoodTillDate;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Reverse of FromDmaOrderStatus for all nine statuses; an unlisted value gives null, which
        /// FromDmaOrderStatus would read back as New.
        /// </summary>
        public static string ToDmaOrderStatus(this DmaOrderStatus value)
        {
            switch (value)
            {
                case DmaOrderStatus.New:
                    return DmaOrderStatuses.New;
                case DmaOrderStatus.PartiallyFilled:
                    return DmaOrderStatuses.PartiallyFilled;
                case DmaOrderStatus.Filled:
                    return DmaOrderStatuses.Filled;
                case DmaOrderStatus.Canceled:
                    return DmaOrderStatuses.Canceled;
                case DmaOrderStatus.PendingCancel:
                    return DmaOrderStatuses.PendingCancel;
                case DmaOrderStatus.Rejected:
                    return DmaOrderStatuses.Rejected;
                case DmaOrderStatus.PendingNew:
                    return DmaOrderStatuses.PendingNew;
                case DmaOrderStatus.Expired:
                    return DmaOrderStatuses.Expired;
                case DmaOrderStatus.PendingReplace:
                    return DmaOrderStatuses.PendingReplace;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Only Limit and Stop have a DMA string; Trade, Undefined and any other value give null.
        /// </summary>
        public static string ToDmaOrderType(this OrderType value)
        {
            switch (value)
            {
                case OrderType.Limit:
                    return DmaOrderTypes.Limit;
                case OrderType.Stop:
                    return DmaOrderTypes.Stop;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gives null for any value other than Buy or Sell, where ToStringValue for directions
        /// would write Buy.
        /// </summary>
        public static string ToDmaBuySell(this OrderDirection value)
        {
            switch (value)
            {
                case OrderDirection.Buy:
                    return DmaOrderDirections.Buy;
                case OrderDirection.Sell:
                    return DmaOrderDirections.Sell;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Formats with the service's own constants, mirroring ToApplicability; a value outside the
        /// three gives null, which ToApplicability reads back as GoodTillCancelled.
        /// </summary>
        public static string ToStringValue(this OrderApplicability value)
        {
            switch (value)
            {
                case OrderApplicability.GoodForDay:
                    return OrderApplicabilities.GoodForDay;
                case OrderApplicability.GoodTillCancelled:
                    return OrderApplicabilities.GoodTillCancelled;
                case OrderApplicability.GoodTillDate:
                    return OrderApplicabilities.GoodTillDate;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Any value other than Sell, including an undefined one, is written as the Buy constant.
        /// </summary>
        public static string ToStringValue(this OrderDirection value)
        {
            return value == OrderDirection.Sell ? OrderDirections.Sell : OrderDirections.Buy;
        }

        /// <summary>
        /// Unknown or null text gives Buy, so Sell and Buy both survive a round trip through
        /// ToStringValue.
        /// </summary>
        public static OrderDirection ToDirection(this string value)
        {
            return string.Compare(value, OrderDirections.Sell, StringComparison.OrdinalIgnoreCase) == 0 ? OrderDirection.Sell : OrderDirection.Buy;
        }
    }
}
