/*
 * Builds a DataFormatter over a language service fixed to one language and checks its output for
 * prices, changes, amounts and dates. The price tests run under the invariant culture, which
 * InCulture sets and then restores. The amount tests take their separators from the chosen
 * language, German here. Each market double sets only the flags and decimal places its case needs.
 */
using System;
using System.Globalization;
using System.Threading;
using GALVENO.Services.Localization;
using IxneDor.Localization;
using SolnoTix.Enums;
using Xunit;

namespace SolnoTix.Tests.Services
{
    /// <summary>
    /// 005's DataFormatter: prices by market kind, amounts in the user's language, dates.
    /// </summary>
    public class DataFormatterTests
    {
        private static DataFormatter Formatter(Language language)
        {
            return new DataFormatter(new LanguageDouble(new LanguageInfo(language)));
        }

        /// <summary>
        /// Sets both the culture and the UI culture on the current thread for the action, and
        /// restores the old pair in finally so that a failed assert does not leave the thread in
        /// another culture.
        /// </summary>
        private static void InCulture(CultureInfo culture, Action action)
        {
            var thread = Thread.CurrentThread;
            var (oldCulture, oldUiCulture) = (thread.CurrentCulture, thread.CurrentUICulture);
            thread.CurrentCulture = thread.CurrentUICulture = culture;
            try
            {
                action();
            }
            finally
            {
                thread.CurrentCulture = oldCulture;
                thread.CurrentUICulture = oldUiCulture;
            }
        }

        [Fact]
        public void PricesFollowTheMarketKind()
        {
            InCulture(CultureInfo.InvariantCulture, () =>
            {
                var formatter = Formatter(Language.English);

                // FX drops trailing zeros up to the market's places; others keep them, grouped.
                Assert.Equal("1.2345", formatter.FormatPrice(1.23450m, new MarketDouble { IsFxMarket = true, PriceDecimalPlaces = 5, FxFormattingEnabled = true }));
                Assert.Equal("1,234.50", formatter.FormatPrice(1234.5m, new MarketDouble { PriceDecimalPlaces = 2 }));
                // An option market keeps trailing zeros even with IsFxMarket set: three places,
                // grouped like a non-FX price.
                Assert.Equal("1,234.500", formatter.FormatPrice(1234.5m, new MarketDouble { IsFxMarket = true, MarketType = MarketType.Option, PriceDecimalPlaces = 3 }));
                // With no market the price gets two decimal places.
                Assert.Equal("7.00", formatter.FormatPrice(7m, null));

                // Changes: JPY ones are shown in hundreds, spot FX ones divided by the conversion factor.
                Assert.Equal("1.5", formatter.FormatChangeValue(150m, new MarketDouble { IsFxJpyMarket = true, PriceDecimalPlaces = 3 }));
                // Traced: 0.5 divided by factor 10 gives 0.05.
                Assert.Equal("0.05", formatter.FormatChangeValue(0.5m, new MarketDouble { IsSpotFxMarket = true, TrailingStopConversionFactor = 10m, PriceDecimalPlaces = 4 }));
            });

            // By these asserts, precision 4 has no low part and precision 5 has one.
            Assert.True(DataFormatter.HasNoLowPart(4));
            Assert.False(DataFormatter.HasNoLowPart(5));
        }

        [Fact]
        public void AmountsUseTheUsersLanguageAndTheProductsDigits()
        {
            var formatter = Formatter(Language.German);

            // German groups with a dot and uses a comma for decimals; the tiny amount keeps all
            // six places instead of rounding to zero.
            Assert.Equal("1.234,5", formatter.FormatAmount(1234.5m));
            Assert.Equal("0,000001", formatter.FormatAmount(0.000001m));

            // A CFD edit format has one decimal digit and spread betting has two, matching the
            // "#,0.#" and "#,0.00" strings checked below.
            var cfd = formatter.GetAmountEditFormat(ProductType.ContractForDifference);
            Assert.Equal(1, cfd.NumberDecimalDigits);
            Assert.Equal(",", cfd.NumberDecimalSeparator);
            Assert.Equal(2, formatter.GetAmountEditFormat(ProductType.SpreadBetting).NumberDecimalDigits);
            Assert.Equal("#,0.#", formatter.GetAmountDisplayFormatString(ProductType.ContractForDifference));
            Assert.Equal("#,0.00", formatter.GetAmountEditFormatString(ProductType.SpreadBetting));
        }

        [Fact]
        public void UnspecifiedDatesAreTakenAsUtc()
        {
            var formatter = Formatter(Language.English);
            var utc = new DateTime(2026, 3, 1, 12, 30, 0, DateTimeKind.Utc);

            // An unspecified kind is read as UTC, so the result equals the local time of the same
            // moment marked UTC.
            Assert.Equal(utc.ToLocalTime(), formatter.ConvertToLocalTime(new DateTime(2026, 3, 1, 12, 30, 0, DateTimeKind.Unspecified)));
            // Converting the local time back gives the original UTC value.
            Assert.Equal(utc, formatter.ConvertToUtc(utc.ToLocalTime()));
        }

        /// <summary>
        /// The language the user chose.
        /// </summary>
        private sealed class LanguageDouble : ILocalizationService
        {
            public LanguageDouble(LanguageInfo language)
            {
                this.CurrentLanguage = language;
                // Only the chosen language is offered.
                this.Languages = new[] { language };
            }

            public LanguageInfo[] Languages { get; }

            public LanguageInfo CurrentLanguage { get; }

            public void ChangeCurrentLanguage(LanguageInfo language) => throw new NotSupportedException();
        }
    }
}
