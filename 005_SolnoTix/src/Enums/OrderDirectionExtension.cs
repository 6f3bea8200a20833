/*
 * Direction helpers. GetOpositeDirection maps Buy to Sell and every other value, 0 included, to
 * Buy. IsSameDirection matches a positive net amount to Buy and a negative one to Sell, and throws
 * on zero.
 */
using System;

namespace SolnoTix.Enums
{
    public static class OrderDirectionExtension
    {
        public static OrderDirection GetOpositeDirection(this OrderDirection direction)
        {
            return direction == OrderDirection.Buy ? OrderDirection.Sell : OrderDirection.Buy;
        }

        public static bool IsSameDirection(this OrderDirection direction, decimal netAmount)
        {
            if (netAmount == decimal.Zero) throw new InvalidOperationException();

            return (direction == OrderDirection.Buy && netAmount > decimal.Zero) ||
                (direction == OrderDirection.Sell && netAmount < decimal.Zero);
        }
    }
}
