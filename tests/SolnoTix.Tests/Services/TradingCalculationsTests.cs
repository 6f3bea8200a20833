/*
 * Checks the trading service's price-distance maths, the knockout helpers and the breakeven
 * formula against hand-worked numbers, using one shared TradingCalculationsService. Two builders
 * set up MarketDouble instances: an FX market with 10000 points per whole price and four decimal
 * places, and a knockout market with 100 points per whole price and one decimal place.
 * MarketDouble converts points to prices through Calculator, so the service and the helpers read
 * market settings the same way. Members that the calculations here don't need throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using GALVENO.Services.Logging;
using IxneDor.Helpers;
using SolnoTix.Enums;
using SolnoTix.Interfaces;
using SolnoTix.Models;
using Xunit;

namespace SolnoTix.Tests.Services
{
    /// <summary>
    /// 005's trading calculations (TradingCalculationsService, Calculator, KnockoutRounding) on values
    /// worked out by hand.
    /// </summary>
    public class TradingCalculationsTests
    {
        /// <summary>
        /// xUnit makes a new class instance for each Fact, so every test gets its own service.
        /// </summary>
        private readonly TradingCalculationsService _service = new TradingCalculationsService(new NullLogger());

        /// <summary>
        /// A market of 4 decimal places whose whole price counts PointFactorDivisor / 100 points:
        /// 1.2345 - 1.2300 is (100 + 0.2345) - (100 + 0.23) = 0.0045.
        /// </summary>
        private static MarketDouble FxMarket(decimal? betPer = null, decimal? quantityConversionFactor = null)
        {
            // BetPer and QuantityConversionFactor start as null, and the tests pass them in only
            // to show how they divide the result.
            return new MarketDouble
            {
                PointFactorDivisor = 10000, PriceDecimalPlaces = 4, BetPer = betPer, QuantityConversionFactor = quantityConversionFactor
            };
        }

        [Fact]
        public void PnlScalesThePriceDistanceByQuantityOverBetPerAndConversion()
        {
            // With both divisors null the result is 0.0045 * 1000 = 4.5, so missing values count
            // as 1 here.
            Assert.Equal(4.5m, this._service.ComputePnl(FxMarket(), 1.2345m, 1.2300m, 1000m));
            // 0.0045 * 1000 / (0.1 * 2)
            Assert.Equal(22.5m, this._service.ComputePnl(FxMarket(0.1m, 2m), 1.2345m, 1.2300m, 1000m));
            // Pip-point PnL is only the price distance expressed in points, without the quantity.
            Assert.Equal(0.0045m, this._service.ComputePipPointPnl(FxMarket(), 1.2345m, 1.2300m));

            // A BetPer of zero makes the divisor zero; the DivideByZeroException comes back
            // wrapped in an InvalidOperationException that reports the market configuration as
            // invalid.
            var error = Assert.Throws<InvalidOperationException>(() => this._service.ComputePnl(FxMarket(0m), 1.2345m, 1.2300m, 1m));
            Assert.Contains("Invalid configured market", error.Message);
            Assert.IsType<DivideByZeroException>(error.InnerException);
        }

        [Fact]
        public void EstimatedPnlIsAProfitForALimitAndALossForAStopOfTheSameDistance()
        {
            // BetPer and conversion are both 1, so the estimate is the distance times 1000.
            var market = FxMarket(1m, 1m);

            // Buy at 1.2300: limit at 1.2345 earns 4.5, stop at 1.2255 loses 4.5.
            Assert.Equal(4.5m, this._service.CalculateEstimatedPnl(market, true, 1.2300m, 1000m, false, 1.2345m));
            // The fifth argument marks a stop. A buy stopped at 1.2255 is 0.0045 below the entry,
            // giving -4.5.
            Assert.Equal(-4.5m, this._service.CalculateEstimatedPnl(market, true, 1.2300m, 1000m, true, 1.2255m));
            // Sell at 1.2300: a stop at 1.2345 loses 4.5.
            Assert.Equal(-4.5m, this._service.CalculateEstimatedPnl(market, false, 1.2300m, 1000m, true, 1.2345m));
            // Without BetPer there is no estimate.
            Assert.Null(this._service.CalculateEstimatedPnl(FxMarket(null, 1m), true, 1.2300m, 1000m, false, 1.2345m));
        }

        [Fact]
        public void PointsPriceAndPnlConvertIntoEachOther()
        {
            var market = FxMarket(1m, 1m);

            // Buy limit 45 ticks above 1.2300.
            Assert.Equal(0.0045m, this._service.CalculatePointsFromPrice(market, 1.2300m, 1.2345m, true, false));
            // The same limit distance read as a stop comes back negative.
            Assert.Equal(-0.0045m, this._service.CalculatePointsFromPrice(market, 1.2300m, 1.2345m, true, true));
            // This is the inverse of the first conversion: 1.2300 + 0.0045 = 1.2345.
            Assert.Equal(1.2345m, this._service.CalculatePriceFromPoints(0.0045m, market, 1.2300m, true, false));
            // 4.5 / 1000 = 0.0045 points.
            Assert.Equal(0.0045m, this._service.CalculatePointsFromPnl(4.5m, market, 1000m, true, false));
            // A zero quantity gives null rather than a division by zero.
            Assert.Null(this._service.CalculatePointsFromPnl(4.5m, market, 0m, true, false));

            // Buy 3 at 65 and sell 7 at 50: (195 - 350) / (3 - 7).
            Assert.Equal(38.75m, this._service.CalculateBreakevenPrice(3m, 65m, 7m, 50m));
            // Equal quantities make the denominator 5 - 5 = 0, so there is no breakeven and the
            // result is null.
            Assert.Null(this._service.CalculateBreakevenPrice(5m, 65m, 5m, 50m));
        }

        [Fact]
        public void KnockoutLevelsAreSnappedOutwardToTheIncrement()
        {
            // Bull: 105.3 - 2 = 103.3, down to 103.0; bear: 105.3 + 2 = 107.3, up to 107.5.
            Assert.Equal(103.0m, KnockoutRounding.RoundOff(2m, 105.3m, 0.5m, BullBear.Bull));
            Assert.Equal(107.5m, KnockoutRounding.RoundOff(2m, 105.3m, 0.5m, BullBear.Bear));

            // With 100 points per whole price, a minimum distance of 2 and an increment of 0.5
            // points are the same in price.
            var market = KnockoutMarket(BullBear.Bull);
            Assert.Equal(103.0m, Calculator.GetKnockoutLevel(market, 105.3m));
            // The list is filled to KnockoutLevels = 3 entries, each one increment further from
            // the price than the last: down for bull, up for bear.
            Assert.Equal(new List<decimal> { 103.0m, 102.5m, 102.0m }, Calculator.FillKnockoutLevelList(new List<decimal> { 103.0m }, market));
            Assert.Equal(new List<decimal> { 107.5m, 108.0m, 108.5m }, Calculator.FillKnockoutLevelList(new List<decimal> { 107.5m }, KnockoutMarket(BullBear.Bear)));
            // A market without KnockoutInfo gives no level.
            Assert.Null(Calculator.GetKnockoutLevel(new MarketDouble(), 105.3m));
        }

        [Fact]
        public void KnockoutPriceAndPremiumFollowTheLevelSideAndJpyScaling()
        {
            // 105.37 - 103 = 2.37, rounded to the market's one decimal place.
            Assert.Equal(2.4m, Calculator.ComputeKnockoutPrice(KnockoutMarket(BullBear.Bull), 103m, 105.37m));
            // Bear: 107.5 - 105.37 = 2.13, rounded to 2.1.
            Assert.Equal(2.1m, Calculator.ComputeKnockoutPrice(KnockoutMarket(BullBear.Bear), 107.5m, 105.37m));

            // JPY: (110.5 - 110) * 100 = 50, and back.
            var jpy = KnockoutMarket(BullBear.Bull);
            jpy.IsFxJpyMarket = true;
            Assert.Equal(50m, Calculator.ComputeKnockoutPrice(jpy, 110m, 110.5m));
            // 110 + 50 / 100 = 110.5.
            Assert.Equal(110.5m, Calculator.ComputePriceFromKnockout(jpy, 110m, 50m));

            // Premium (margin) of a knockout: price * quantity, a hundred times that on JPY markets.
            Assert.Equal(24m, Calculator.ComputeKnockoutPremiumRequirement(KnockoutMarket(BullBear.Bull), 2.4m, 10m));
            Assert.Equal(2400m, Calculator.ComputeKnockoutPremiumRequirement(jpy, 2.4m, 10m));
        }

        /// <summary>
        /// KnockoutMinDistance 2 and KnockoutIncrement 0.5 at 100 points per price, so a point
        /// equals a price unit; three levels.
        /// </summary>
        private static MarketDouble KnockoutMarket(BullBear bullBear)
        {
            return new MarketDouble
            {
                PointFactorDivisor = 100,
                PriceDecimalPlaces = 1,
                IsKnockout = true,
                KnockoutInfo = new KnockoutInfoDto { BullBear = bullBear, KnockoutMinDistance = 2m, KnockoutIncrement = 0.5m, KnockoutLevels = 3 }
            };
        }
    }

    /// <summary>
    /// A market with the settings the calculations read; price and points convert as the markets of
    /// the server do (Calculator.ToPrice / ToPoints, the price rounded to the market's places).
    /// </summary>
    internal sealed class MarketDouble : IMarket
    {
        public int MarketId { get; set; }
        public string Name { get; set; }
        public DateTime? ExpiryUtc { get; set; }
        public ProductType ProductType { get; set; }
        public int PriceDecimalPlaces { get; set; }
        public decimal? TrailingStopConversionFactor { get; set; }
        public decimal? QuantityConversionFactor { get; set; }
        public decimal? BetPer { get; set; }
        public int PointFactorDivisor { get; set; }
        public bool IsFxMarket { get; set; }
        public bool IsSpotFxMarket { get; set; }
        public MarketType MarketType { get; set; }
        public decimal? MinDistanceRate { get; set; }
        public decimal AmountDefaultValue { get; set; }
        public decimal? WebMinSize { get; set; }
        public decimal MinSize { get; set; }
        public decimal? MinDistance { get; set; }
        public DistanceUnit MinDistanceUnits { get; set; }
        public decimal? GuaranteedOrderMinDistance { get; set; }
        public DistanceUnit GuaranteedOrderMinDistanceUnits { get; set; }
        public MarketUnderlyingType UnderlyingType { get; set; }
        public bool FxFormattingEnabled { get; set; }
        public bool IsDMA { get; set; }
        public bool IsKnockout { get; set; }
        public KnockoutInfoDto KnockoutInfo { get; set; }
        public bool IsFxJpyMarket { get; set; }
        public bool IsKoIndexMarket { get; set; }

        /// <summary>
        /// The price is rounded to PriceDecimalPlaces; a null BetPer or
        /// TrailingStopConversionFactor counts as 1.
        /// </summary>
        public decimal ToPrice(decimal points) =>
            Calculator.ToPrice(this.PointFactorDivisor, this.BetPer ?? 1, this.TrailingStopConversionFactor ?? 1, points).Round(this.PriceDecimalPlaces);

        public decimal? ToPrice(decimal? points) => points.HasValue ? this.ToPrice(points.Value) : (decimal?)null;

        /// <summary>
        /// Points are not rounded, so ToPrice(ToPoints(p)) returns p only when p already fits the
        /// market's places.
        /// </summary>
        public decimal ToPoints(decimal price) =>
            Calculator.ToPoints(this.PointFactorDivisor, this.BetPer ?? 1, this.TrailingStopConversionFactor ?? 1, price);

        /// <summary>
        /// Calling any of these fails the test at once.
        /// </summary>
        public decimal? GetGuaranteedMinDistanceRate(decimal? parentPrice) => throw new NotSupportedException();
        public string FormatKnockoutLevel(decimal level) => throw new NotSupportedException();
        public string GetMarketNameWithKnockoutLevel(decimal level) => throw new NotSupportedException();
        public string FormattedKnockoutPrice(decimal? price) => throw new NotSupportedException();
    }
}
