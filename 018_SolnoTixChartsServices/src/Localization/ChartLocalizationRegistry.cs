/*
 * Supplies the chart services' localization registry, handing the base registry an XML loader
 * bound to this assembly's Localization.xml path; the language comes from a localization service
 * or a fixed Language.
 */
using IxneDor.Localization;
using GALVENO.Services;
using GALVENO.Services.Localization;
using SolnoTix.Algo.Core.Interfaces;
using Prism.Events;

namespace SolnoTix.Charts.Services.Localization
{
    public class ChartLocalizationRegistry : LocalizationRegistry, IChartLocalizationRegistry
    {
        public ChartLocalizationRegistry(IEventAggregator eventAggregator, ILocalizationService localizationService) : base(eventAggregator, localizationService, CreateLoader()) { }

        public ChartLocalizationRegistry(IEventAggregator eventAggregator, Language language) : base(eventAggregator, CreateLoader(), language) { }

        /// <summary>
        /// Each constructor call builds its own loader, so no loader is shared between registries.
        /// </summary>
        private static ILocalizationLoader CreateLoader() => new XmlLocalizationLoader(typeof(ChartLocalizationRegistry).Assembly, ".Localization.Localization.xml", typeof(LocalizationObject));
    }
}
