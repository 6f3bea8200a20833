/*
 * Rounding helpers for knockout levels and decimals. RoundOff moves a knockout level minDistance
 * away from price, then snaps it further outward to a multiple of increment. RoundUp and RoundDown
 * round toward positive or negative infinity at a given number of decimal places, scaling by
 * RoundFactor, and may overflow decimal for very large inputs.
 */
using SolnoTix.Interfaces;
using System;

namespace SolnoTix
{
    public static class KnockoutRounding
    {
        /// <summary>
        /// Bull with price 105.3, minDistance 2 and increment 0.5: 103.3 / 0.5 = 206.6, floored to
        /// 206, gives 103.0. Bear: 107.3 / 0.5 = 214.6, ceiled to 215, gives 107.5. Any other
        /// BullBear value returns null, and a zero increment throws.
        /// </summary>
        public static decimal? RoundOff(decimal minDistance, decimal price, decimal increment, Enums.BullBear bullBear)
        {
            decimal? knockoutLevel = null;

            switch (bullBear)
            {
                case Enums.BullBear.Bull:
                    var unroundedBullLevel = price - minDistance;
                    knockoutLevel = Math.Floor(unroundedBullLevel / increment) * increment;
                break;
                case Enums.BullBear.Bear:
                    var unroundedBearLevel = price + minDistance;
                    knockoutLevel = Math.Ceiling(unroundedBearLevel / increment) * increment;
                break;
            }

            return knockoutLevel;
        }

        public static decimal RoundUp(decimal number, int places)
        {
            var roundFactor = RoundFactor(places);
            number *= roundFactor;
            number = Math.Ceiling(number);
            number /= roundFactor;
            return number;
        }

        public static decimal RoundDown(decimal number, int places)
        {
            var roundFactor = RoundFactor(places);
            number *= roundFactor;
            number = Math.Floor(number);
            number /= roundFactor;
            return number;
        }

        /// <summary>
        /// Returns 10^places, or 10^-|places| for negative places. RoundDown(1234, -2) therefore
        /// scales to 12.34, floors to 12 and returns 1200.
        /// </summary>
        private static decimal RoundFactor(int places)
        {
            var roundFactor = decimal.One;
            if (places < 0)
            {
                places = -places;
                for (int i = 0; i < places; i++)
                {
                    roundFactor /= 10;
                }
            }
            else
            {
                for (int i = 0; i < places; i++)
                {
                    roundFactor *= 10;
                }
            }
            return roundFactor;
        }
    }
}
