/*
 * Groups a list of trading system names under one property group, whose single subgroup builder is
 * made on request from the stored names and a localization registry.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties
{
    using System.Collections.Generic;

    using IxneDor.Interfaces.Localization;
    using ChartAdapters.PropertyBuilders;
    using Adapters.PropertyBuilders;

    public class AttachedTradingSystemsGroupPropertyBuilder
        : GroupPropertyBuilderBase
    {
        private readonly IEnumerable<string> _names;

        public AttachedTradingSystemsGroupPropertyBuilder(IEnumerable<string> names)
        {
            _names = names;
        }

        protected override IEnumerable<SubGroupPropertyBuilderBase> GetBuilders(ILocalizationRegistry localizationRegistry)
        {
            // Iterator method, so a new subgroup builder is made each time the result is
            // enumerated, and always from the same stored names.
            yield return new AttachedTradingSystemsSubGroupPropertyBuilder(localizationRegistry, _names);
        }
    }
}
