/*
 * Shared base for the builders and the visitors. It holds the localization registry and data
 * formatter and offers helpers that look up localized strings, fill format strings, and localize
 * prices and lookup values. Each helper reads the registry's current provider at call time, so a
 * provider change applies to the next string built.
 */
using SolnoTix.Interfaces;

using SolnoTix.Services.Localization;
using System;

using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;

namespace SolnoTix.Services.Notifications.Messages.Builders
{
    public abstract class MessageBuilder
    {
        protected ITraderLocalizationRegistry LocalizationRegistry { get; }

        protected IDataFormatter DataFormatter { get; }
        
        /// <summary>
        /// Read on every access rather than stored, so it follows the registry's current provider.
        /// </summary>
        private IxneDor.Interfaces.Localization.ILocalizationProvider LocalizationProvider { get { return LocalizationRegistry.CurrentProvider; } }

        protected MessageBuilder(ITraderLocalizationRegistry localizationRegistry, IDataFormatter dataFormatter)
        {
            LocalizationRegistry = localizationRegistry;
            DataFormatter = dataFormatter;
        }

        /// <summary>
        /// Formats the price for the given market, then passes the text through the current
        /// provider's GetLtrMarkedString.
        /// </summary>
        protected string GetPrice(decimal price, IMarket market)
        {
            var priceText = DataFormatter.FormatPrice(price, market);

            return LocalizationRegistry.CurrentProvider.GetLtrMarkedString(priceText);
        }
        protected string GetString(string key)
        {
            return LocalizationRegistryHelper.GetString(LocalizationRegistry, key);
        }
        protected string GetString(Enum id)
        {
            return LocalizationRegistry.CurrentProvider.GetString(id);
        }
        /// <summary>
        /// A single argument selects this overload over the params one. Both use the looked-up text
        /// as a composite format string, so a placeholder index beyond the supplied arguments
        /// throws FormatException.
        /// </summary>
        protected string GetString(string key, object value)
        {
            return string.Format(LocalizationProvider.GetString(key, false), value);
        }
        protected string GetString(string key, params object[] args)
        {
            return string.Format(LocalizationProvider.GetString(key, false), args);
        }
        /// <summary>
        /// Passes null as the third lookup argument.
        /// </summary>
        protected string GetLookupText(SolnoTix.Services.Enums.SystemLookupType type, int id)
        {
            return LocalizationRegistry.GetLookupText(type, id, default(int?));
        }
    }
}
