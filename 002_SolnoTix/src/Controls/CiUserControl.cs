/*
 * Base user control that supplies localized strings: each GetString overload looks a key up in the
 * current provider of a lazily resolved localization registry, and the overloads with arguments
 * use that text as a String.Format pattern.
 */
using System;
using System.Windows.Controls;
using IxneDor.Interfaces.Localization;
using Microsoft.Practices.ServiceLocation;

namespace SolnoTix.Controls
{
    public class CiUserControl : UserControl
    {
        private ILocalizationRegistry _localizationRegistry;
        /// <summary>
        /// Resolved from the service locator on first access, then cached in the field.
        /// </summary>
        protected ILocalizationRegistry LocalizationRegistry
            => _localizationRegistry ??
            (_localizationRegistry = ServiceLocator.Current.GetInstance<ILocalizationRegistry>());

        protected string GetString(string key)
            => LocalizationRegistry.CurrentProvider.GetString(key);
        protected string GetString(string key, object value)
            => String.Format(LocalizationRegistry.CurrentProvider.GetString(key), value);
        protected string GetString(string key, params object[] args)
            => String.Format(LocalizationRegistry.CurrentProvider.GetString(key), args);
    }
}
