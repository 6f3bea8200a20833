/*
 * Holds a process-wide table of Currency objects keyed by numeric id and fills in each one's ISO
 * code from the localization registry. The table is built once in the static constructor and
 * shared by every CurrencyService instance, so ISO codes applied by any instance change the same
 * objects that all callers read. The public constructor applies the codes immediately and again on
 * each LocalizationChangedEvent; the internal parameterless constructor does neither.
 */
using System.Collections.Generic;
using System.Reflection;
using IxneDor.Collections;
using GALVENO.Services;
using SolnoTix;
using SolnoTix.Enums;
using SolnoTix.Services.Enums;
using SolnoTix.Services.Interfaces;
using SolnoTix.Services.Localization;
using Prism.Events;
using GALVENO.Services.Localization;
using GALVENO.UI.Core;

namespace SolnoTix.Services.Portfolio
{
    public class CurrencyService : ICurrencyService
    {
        /// <summary>
        /// Static, so it outlives any instance; it holds the 51 ids 0 to 50 added in the static
        /// constructor.
        /// </summary>
        private static readonly Dictionary<int, Currency> Currencies;

        private readonly ITraderLocalizationRegistry _localizationRegistry;

        static CurrencyService()
        {
            Currencies = new Dictionary<int, Currency>();
            AddMoney(
                new Currency(0, 2), new Currency(1, 2), new Currency(2, 2),
                new Currency(3, 2), new Currency(4, 2), new Currency(5, 2),
                new Currency(6, 2), new Currency(7, 2), new Currency(8, 0),
                new Currency(9, 2));

            AddMoney(
                new Currency(10, 2), new Currency(11, 2), new Currency(12, 2),
                new Currency(13, 2), new Currency(14, 2), new Currency(15, 2),
                new Currency(16, 0), new Currency(17, 2), new Currency(18, 2),
                new Currency(19, 2));

            AddMoney(
                new Currency(20, 2), new Currency(21, 2), new Currency(22, 2),
                new Currency(23, 2), new Currency(24, 2), new Currency(25, 2),
                new Currency(26, 2), new Currency(27, 2), new Currency(28, 2), 
                new Currency(29, 2));

            AddMoney(
                new Currency(30, 2), new Currency(31, 2), new Currency(32, 0),
                new Currency(33, 2), new Currency(34, 0), new Currency(35, 2),
                new Currency(36, 2), new Currency(37, 2), new Currency(38, 2), 
                new Currency(39, 2));

            AddMoney(
                new Currency(40, 2), new Currency(41, 2), new Currency(42, 2),
                new Currency(43, 2), new Currency(44, 2), new Currency(45, 2),
                new Currency(46, 2), new Currency(47, 6), new Currency(48, 6),
                new Currency(49, 6), new Currency(50, 6));
        }

        private static void AddMoney(params Currency[] args)

        {
            // Dictionary.Add throws on a repeated id, which inside the static constructor surfaces
            // as a TypeInitializationException.
            args.Foreach(e => Currencies.Add(e.Id, e));
        }

        /// <summary>
        /// An id not in the table throws KeyNotFoundException; there is no fallback currency.
        /// </summary>
        public Currency this[int currencyId] => Currencies[currencyId];

        public CurrencyService(ITraderLocalizationRegistry localizationRegistry, IEventAggregator eventAggregator)
        {
            this._localizationRegistry = localizationRegistry;
            ApplyIsoCode();
            eventAggregator.GetEvent<LocalizationChangedEvent>().Subscribe(this.OnLocalizationChangedEvent);
        }

        /// <summary>
        /// Leaves _localizationRegistry null and subscribes to nothing, so ISO codes stay as built.
        /// </summary>
        internal CurrencyService()
        {
        }

        private void OnLocalizationChangedEvent(System.EventArgs obj)
        {
            ApplyIsoCode();
        }


        private void ApplyIsoCode()
        {
            foreach (var item in _localizationRegistry.GetLookups(SystemLookupType.Currency))
            {
                // Each lookup key must already be an id in the table, otherwise the indexer throws
                // KeyNotFoundException and the remaining lookups in the loop are not applied.
                Currencies[item.Key].IsoCode = item.Value;
            }
        }
    }
}
