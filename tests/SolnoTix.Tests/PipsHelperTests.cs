/*
 * Checks the pip extension methods: pip size from a precision, converting rates to pips and back,
 * formatting pips, and order directions against a signed position size.
 */
using SolnoTix;
using SolnoTix.Enums;
using Xunit;

namespace SolnoTix.Tests
{
    /// <summary>
    /// Pip arithmetic of 005_SolnoTix that the order forms and spreads rest on.
    /// </summary>
    public class PipsHelperTests
    {
        [Fact]
        public void PipSizeStepsWithPrecisionAndConvertsBothWays()
        {
            // Traced from these asserts: precision 1 gives 1, 3 gives 0.01, 5 gives 0.0001, so
            // 0.0015 at precision 5 is 15 pips.
            Assert.Equal(1m, 1.ToPipSize());
            Assert.Equal(0.01m, 3.ToPipSize());
            Assert.Equal(0.0001m, 5.ToPipSize());
            Assert.Equal(15m, 0.0015m.ToPips(5));
            Assert.Equal(0.0015m, 15m.ToRate(5));
            Assert.Null(((decimal?)null).ToPips(5));
        }

        [Fact]
        public void FormatPipsShowsWholePipsForLargeValuesOrFewPlaces()
        {
            Assert.Equal("100", 100m.FormatPips(5));
            Assert.Equal("12", 12.4m.FormatPips(2));
            Assert.Equal("1.5", 0.00015m.ToPipsString(5));
        }

        [Fact]
        public void FlatPositionHasNoDirection()
        {
            Assert.True(OrderDirection.Sell.IsSameDirection(-2m));
            Assert.False(OrderDirection.Buy.IsSameDirection(-2m));
            Assert.Equal(OrderDirection.Sell, OrderDirection.Buy.GetOpositeDirection());
            // A zero size has no direction, so the comparison throws instead of answering.
            Assert.Throws<System.InvalidOperationException>(() => OrderDirection.Buy.IsSameDirection(0m));
        }
    }
}
