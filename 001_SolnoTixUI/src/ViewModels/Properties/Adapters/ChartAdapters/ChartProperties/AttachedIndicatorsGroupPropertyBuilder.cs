/*
 * Groups a list of indicator names under one property group, whose single subgroup builder is made
 * on request from the stored names and a localization registry.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties
{
    using System.Collections.Generic;

    using IxneDor.Interfaces.Localization;
    using ChartAdapters.PropertyBuilders;
    using Adapters.PropertyBuilders;


    public class AttachedIndicatorsGroupPropertyBuilder
        : GroupPropertyBuilderBase
    {
        private readonly IEnumerable<string> _indicators;

        public AttachedIndicatorsGroupPropertyBuilder(IEnumerable<string> indicators)
        {
            _indicators = indicators;
        }

        protected override IEnumerable<SubGroupPropertyBuilderBase> GetBuilders(ILocalizationRegistry localizationRegistry)
        {
            // Iterator method, so a new subgroup builder is made each time the result is
            // enumerated, and always from the same stored names.
            yield return new AttachedIndicatorsPropertyBuilder(localizationRegistry, _indicators);
        }
    }
}
