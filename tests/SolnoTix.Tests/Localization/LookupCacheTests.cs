/*
 * Wires a LightInject container with a German user language, a settings service with nothing
 * saved, and factories returning null for the time and trading API services. It then resolves the
 * currency service and the trader localization registry. The test checks that one registry
 * instance serves both registry interfaces, and that with no saved cache the English currency
 * lookups are empty and an order-status-reason text is null.
 */
using System;
using GALVENO.Services.Localization;
using GALVENO.Services.Time;
using IxneDor.Helpers;
using IxneDor.Interfaces;
using IxneDor.Interfaces.Localization;
using IxneDor.Localization;
using LightInject;
using Prism.Events;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Localization;
using SolnoTix.Services.Portfolio;
using SolnoTix.Services.Server.Clients;
using Xunit;

namespace SolnoTix.Tests.Localization
{
    /// <summary>
    /// A user's first start: no lookup cache is saved, so the trader registry starts from the embedded default one.
    /// </summary>
    public class LookupCacheTests
    {
        [Fact]
        public void WithNoSavedCacheTheRegistryAndTheCurrenciesStartFromTheEmbeddedCache()
        {
            var container = new ServiceContainer();
            container.RegisterInstance<IEventAggregator>(new EventAggregator());
            container.RegisterInstance<ILocalizationService>(new UserLanguage(Language.German));
            container.RegisterInstance<ISettingsService>(new NothingSaved());
            // Factories that return null: construction of the registry and the currency service
            // must get by without these services.
            container.Register<ITimeService>(factory => null);
            container.Register<ITradingApiService>(factory => null);
            // As 014's Module registers them.
            container.RegisterMultiple<TraderLocalizationRegistry, ITraderLocalizationRegistry, ILocalizationRegistry>(new PerContainerLifetime());
            container.Register<ICurrencyService, CurrencyService>(new PerContainerLifetime());

            // Resolving the currency service must succeed with nothing saved and the null
            // services.
            Assert.NotNull(container.GetInstance<ICurrencyService>());
            var registry = container.GetInstance<ITraderLocalizationRegistry>();
            Assert.Same(registry, container.GetInstance<ILocalizationRegistry>());
            // The currency lookups come back as an empty result rather than null.
            Assert.Empty(registry.GetLookups(SystemLookupType.Currency, (int)Language.English));
            // A text lookup with no saved cache gives null instead of throwing.
            Assert.Null(registry.GetLookupText(SystemLookupType.OrderStatusReason, 1));
        }

        /// <summary>
        /// The user's language.
        /// </summary>
        private sealed class UserLanguage : ILocalizationService
        {
            public UserLanguage(Language language) => this.CurrentLanguage = new LanguageInfo(language);

            public LanguageInfo[] Languages => new[] { this.CurrentLanguage };

            public LanguageInfo CurrentLanguage { get; }

            public void ChangeCurrentLanguage(LanguageInfo language) => throw new NotSupportedException();
        }

        /// <summary>
        /// A new user: nothing is saved.
        /// </summary>
        private sealed class NothingSaved : ISettingsService
        {
            /// <summary>
            /// default(T) is null for any reference type, which is how this double reports that
            /// nothing is saved.
            /// </summary>
            public T LoadData<T>(Enum key) => default(T);

            public void SaveData(Enum key, object data) => throw new NotSupportedException();

            public string LoadText(Enum key) => null;

            public void SaveText(Enum key, string text) => throw new NotSupportedException();
        }
    }
}
