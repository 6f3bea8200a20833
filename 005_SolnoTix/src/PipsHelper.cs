/*
 * Converts price differences to pips and back, taking pip size from a market's decimal places, and
 * formats pip counts as text. ToPips divides by the pip size and ToRate multiplies by it, so the
 * two undo each other. The nullable overloads pass null straight through.
 */
using System;

namespace SolnoTix
{
    public static class PipsHelper
    {
        public static decimal ToPips(this decimal value, int decimalPlaces)
        {
            return value / decimalPlaces.ToPipSize();
        }

        public static decimal? ToPips(this decimal? value, int decimalPlaces)
        {
            if (!value.HasValue) return null;

            return value.Value.ToPips(decimalPlaces);
        }

        public static decimal ToRate(this decimal pipsValue, int decimalPlaces)
        {
            return decimalPlaces.ToPipSize() * pipsValue;
        }

        public static decimal? ToRate(this decimal? pipsValue, int decimalPlaces)
        {
            if (!pipsValue.HasValue) return null;

            return pipsValue.Value.ToRate(decimalPlaces);
        }

        /// <summary>
        /// Fewer than 2 places gives 1, 2 or 3 gives 0.01, 4 or 5 gives 0.0001, and 6 or more gives
        /// 10^(1-places). For example, 6 places gives 0.00001, and ToPips(0.00015, 5) is 0.00015 /
        /// 0.0001 = 1.5.
        /// </summary>
        public static decimal ToPipSize(this int decimalPlaces)
        {
            if (decimalPlaces < 2)
                return 1;
            if (decimalPlaces < 4)
                return 0.01m;
            if (decimalPlaces < 6)
                return 0.0001m;
            return (decimal)Math.Pow(10, 1 - decimalPlaces);
        }

        public static string FormatPips(this decimal spread, int decimalPlaces)
        {
            // Values above 99.9, or with fewer than 3 decimal places, print with no fraction. All
            // other values print with one decimal, so 1.5 prints as 1.5.
            if (spread > 99.9m)
                return spread.ToString("0");

            if (decimalPlaces < 3)
                return spread.ToString("0");

            return spread.ToString("0.0");
        }

        public static string ToPipsString(this decimal value, int decimalPlaces)
        {
            return value.ToPips(decimalPlaces).FormatPips(decimalPlaces);
        }
    }
}
