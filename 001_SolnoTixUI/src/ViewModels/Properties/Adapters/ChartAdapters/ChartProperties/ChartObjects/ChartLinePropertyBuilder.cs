/*
 * Turns one ChartLineTemplate into the base helper's style, width and colour items, filed under a
 * subgroup key that the caller chooses, so the group builder can reuse it for lines with different
 * names.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartObjects
{
    using System.Collections.Generic;

    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;

    using SolnoTix.Charts.Templates.Implementation.ChartObjects;

    public class ChartLinePropertyBuilder : ChartObjectsPropertyBuilderBase
    {
        private readonly ChartLineTemplate _template;

        /// <summary>
        /// Get-only, so only the constructor sets it.
        /// </summary>
        protected override string SubgroupKey { get; }

        public ChartLinePropertyBuilder(ILocalizationRegistry localizationRegistry, ChartLineTemplate template, string subgroupKey)
            : base(localizationRegistry)
        {
            this._template = template;
            this.SubgroupKey = subgroupKey;
        }

        protected override IEnumerable<ItemBase> BuildItems()
        {
            return this.BuildChartLineItems(this._template);
        }
    }

}
