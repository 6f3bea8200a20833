/*
 * Converts between the API's string constants and the order enums. Strings are compared to the
 * constants by ordinal ignore-case comparison. Any string that matches no constant, null included,
 * falls back to a default member, so the parsers never throw. The reverse conversions return the
 * constant string for each enum member.
 */
namespace SolnoTix.TerminalModule.Business.Services.DataObjects.Enums
{
    using SolnoTix.Enums;
    using SolnoTix.TerminalModule.Business.Services.DataObjects.Constants;

    public static class EnumExtensions
    {
        /// <summary>
        /// GoodTillCancelled is never compared directly. Example: "GOODFORDAY" in any casing
        /// matches only if OrderApplicabilities.GoodForDay spells those letters; otherwise the
        /// value, like null or any unknown text, yields GoodTillCancelled.
        /// </summary>
        public static OrderApplicability ToApplicability(this string value)
        {
            if (string.Compare(OrderApplicabilities.GoodForDay, value, System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderApplicability.GoodForDay;
            }
            if (string.Compare(OrderApplicabilities.GoodTillDate, value, System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderApplicability.GoodTillDate;
            }
            return OrderApplicability.GoodTillCancelled;
        }

        /// <summary>
        /// Checks run in the order written, and the first match wins. Accepted is never compared
        /// directly, so any unmatched string, including null, yields Accepted.
        /// </summary>
        public static OrderStatus ToOrderStatus(this string value)
        {
            if (string.Compare(OrderStatuses.Pending, value, System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderStatus.Pending;
            }

            if (string.Compare(OrderStatuses.Open, value, System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderStatus.Open;
            }

            if (string.Compare(OrderStatuses.Cancelled, value, System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderStatus.Cancelled;
            }
            
            if (string.Compare(OrderStatuses.Rejected, value, System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderStatus.Rejected;
            }

            if (string.Compare(OrderStatuses.Suspended, value, System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderStatus.Suspended;
            }            

            // Both spellings from OrderStatuses map to YellowCard, and RedCard below works the
            // same way.
            if (string.Compare(OrderStatuses.YellowCard, value, System.StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare(OrderStatuses.YellowCardWithSpace, value, System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderStatus.YellowCard;
            }

            if (string.Compare(OrderStatuses.Closed, value, System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderStatus.Closed;
            }

            if (string.Compare(OrderStatuses.RedCard, value, System.StringComparison.OrdinalIgnoreCase) == 0 ||
                string.Compare(OrderStatuses.RedCardWithSpace, value, System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderStatus.RedCard;
            }

            if (string.Compare(OrderStatuses.Triggered, value, System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderStatus.Triggered;
            }

            return OrderStatus.Accepted;
        }
        
        /// <summary>
        /// Only the Limit and Stop constants are recognised, and anything else, null included,
        /// becomes Trade.
        /// </summary>
        public static OrderType ToOrderType(this string value)
        {
            if (string.Compare(OrderTypes.Limit, value, System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderType.Limit;
            }

            if (string.Compare(OrderTypes.Stop, value, System.StringComparison.OrdinalIgnoreCase) == 0)
            {
                return OrderType.Stop;
            }

            return OrderType.Trade;
        }

        /// <summary>
        /// A value outside the three named members, such as an integer cast to the enum, returns
        /// null.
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
            }

            return null;
        }

        public static string ToStringValue(this OrderDirection value)
        {
            // Every value other than Sell maps to the Buy string.
            return value != OrderDirection.Sell ? OrderDirections.Buy : OrderDirections.Sell;
        }

        public static OrderDirection ToDirection(this string value)
        {
            // Only the Sell constant, in any casing, gives Sell. Any other text, or null, gives
            // Buy, so ToStringValue followed by ToDirection returns the original value for Buy and
            // Sell.
            return string.Compare(value, OrderDirections.Sell, System.StringComparison.OrdinalIgnoreCase) == 0 ? OrderDirection.Sell : OrderDirection.Buy;
        }
    }
}
