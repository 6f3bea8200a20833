/*
 * Clamps long and decimal values into a fixed symmetric range before narrowing them to int, so no
 * conversion here can overflow an int.
 */
using System;

namespace SolnoTix.Charts.Helpers
{
    public static class RoundingExtensions
    {
        private const int MinValue = -536870975;
        private const int MaxValue = 536870975;

        private static readonly decimal MinValueDec = MinValue;
        private static readonly decimal MaxValueDec = MaxValue;

        private const long MinValueLong = MinValue;
        private const long MaxValueLong = MaxValue;

        public static int Normalize(this long value)
        {
            if (value > MaxValueLong)
                return MaxValue;
            return value < MinValueLong ? MinValue : (int) value;
        }

        public static int Normalize(this decimal value)
        {
            if (value > MaxValueDec)
                return MaxValue;
            // Math.Round on a decimal rounds midpoints to the even neighbour, so 2.5 becomes 2 and
            // 3.5 becomes 4.
            return value < MinValueDec ? MinValue : Convert.ToInt32(Math.Round(value));
        }
    }    
}
