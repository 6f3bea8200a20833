/*
 * Creates the layers property group by making one LayerPropertyBuilder per ChartLayerType value,
 * all sharing the same template, so each layer's visibility is edited in its own subgroup.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties
{
    using System.Collections.Generic;
    using System.Linq;

    using IxneDor.Helpers;
    using IxneDor.Interfaces.Localization;
    using Charts.Enums;
    using Charts.Templates.Interfaces;
    using ChartAdapters.PropertyBuilders;
    using Adapters.PropertyBuilders;

    public class LayersGroupPropertyBuilder
        : GroupPropertyBuilderBase
    {
        private readonly IChartTemplate _template;

        public LayersGroupPropertyBuilder(IChartTemplate template)
        {
            _template = template;
        }

        /// <summary>
        /// Select is lazy, so builders are created as the result is enumerated, and created again
        /// on every enumeration.
        /// </summary>
        protected override IEnumerable<SubGroupPropertyBuilderBase> GetBuilders(ILocalizationRegistry localizationRegistry)
        {
            // Makes one layer builder per layer type. The order follows EnumHelper.GetValues.
            return EnumHelper.GetValues<ChartLayerType>()
                .Select(e => new LayerPropertyBuilder(localizationRegistry, _template, e));
        }
    }
}
