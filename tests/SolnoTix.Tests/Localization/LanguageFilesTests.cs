/*
 * Builds the terminal, chart, forex and trader localization registries over one event aggregator
 * and an English-only language service. It checks that each registry finds an English text for
 * every string property of its own localization object type, then spot-checks a few keys. The
 * nested classes stand in for the language service and for a settings service that returns an
 * empty lookup cache.
 */
using System;
using System.Linq;
using AT.Brand.Forex.Localization;
using GALVENO.Services.Localization;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using IxneDor.Localization;
using Prism.Events;
using SolnoTix.Charts.Services.Localization;
using SolnoTix.Services.Localization;
using SolnoTix.TerminalModule.Business.Localization;
using Xunit;

namespace SolnoTix.Tests.Localization
{
    /// <summary>
    /// The shipped English language files: the four registries build their loaders over the one
    /// SolnoTix.UI assembly, and each reads its own file.
    /// </summary>
    public class LanguageFilesTests
    {
        [Fact]
        public void EachRegistryFindsTheEnglishTextOfEveryPropertyOfItsObject()
        {
            var events = new EventAggregator();
            var english = new EnglishOnly();
            var terminal = new TerminalLocalizationRegistry(events, english);
            var chart = new ChartLocalizationRegistry(events, english);
            var forex = new ForexLocalizationRegistry(events, english);
            // Besides the shared aggregator and language, the trader registry takes the settings
            // double, whose LoadData hands back a new LookupCache, and two arguments passed as
            // null.
            var trader = new TraderLocalizationRegistry(events, english, new SavedLookups(), null, null);

            // Fully qualified names are needed because three of these types share the name
            // LocalizationObject; each registry is paired with its own type.
            AssertEveryText(terminal, typeof(global::SolnoTix.TerminalModule.Business.Localization.LocalizationObject));
            AssertEveryText(chart, typeof(global::SolnoTix.Charts.Services.Localization.LocalizationObject));
            AssertEveryText(forex, typeof(global::AT.Brand.Forex.Localization.LocalizationObject));
            AssertEveryText(trader, typeof(global::GALVENO.Services.Localization.AutoGenerate.Localization));

            Assert.Equal("Getting started", terminal.GetString("GS_Title"));
            Assert.Equal("MACD Fast Line / Zero Cross System", chart.GetString("MACDFastLineZeroCrossSystem_Title"));
            // For this key the forex provider returns null when called with the second argument
            // true.
            Assert.Null(forex.CurrentProvider.GetString("TradeHistory_Title", true));
            Assert.Equal("Cancel order 42?", trader.GetString("CancelOrder_Question", 42));
        }

        /// <summary>
        /// Checks every public string property except Id; Assert.All reports each property whose
        /// name gets a null text, not just the first one.
        /// </summary>
        private static void AssertEveryText(ILocalizationRegistry registry, Type localizationObjectType)
        {
            Assert.All(
                localizationObjectType.GetProperties().Where(p => p.PropertyType == typeof(string) && p.Name != "Id"),
                p => Assert.NotNull(registry.CurrentProvider.GetString(p.Name, true)));
        }

        /// <summary>
        /// The user's language is English.
        /// </summary>
        private sealed class EnglishOnly : ILocalizationService
        {
            /// <summary>
            /// Only the current language is offered.
            /// </summary>
            public LanguageInfo[] Languages => new[] { this.CurrentLanguage };

            public LanguageInfo CurrentLanguage { get; } = new LanguageInfo(Language.English);

            /// <summary>
            /// Throws, so a registry that tried to change the language would fail the test.
            /// </summary>
            public void ChangeCurrentLanguage(LanguageInfo language) => throw new NotSupportedException();
        }

        /// <summary>
        /// A lookup cache saved by an earlier session.
        /// </summary>
        private sealed class SavedLookups : ISettingsService
        {
            /// <summary>
            /// Returns a new LookupCache for any key; the cast throws if T cannot hold a
            /// LookupCache.
            /// </summary>
            public T LoadData<T>(Enum key) => (T)(object)new LookupCache();

            public void SaveData(Enum key, object data) => throw new NotSupportedException();

            public string LoadText(Enum key) => throw new NotSupportedException();

            public void SaveText(Enum key, string text) => throw new NotSupportedException();
        }
    }
}
