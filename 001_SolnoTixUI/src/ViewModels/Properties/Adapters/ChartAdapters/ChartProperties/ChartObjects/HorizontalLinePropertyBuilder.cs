/*
 * Builds the property items for a horizontal line by putting its alert items, built from Template,
 * ahead of the items of ChartLineWithBalloonTemplatePropertyBuilder.
 */
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.Templates.Implementation.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using System.Collections.Generic;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartObjects
{
    public class HorizontalLinePropertyBuilder : ChartLineWithBalloonTemplatePropertyBuilder
    {
        public HorizontalLinePropertyBuilder(ILocalizationRegistry localizationRegistry, ChartLineWithBaloonTemplate template, string subgroupKey) : base(localizationRegistry, template, subgroupKey)
        {
        }

        protected override IEnumerable<ItemBase> BuildItems()
        {
            return BuildAlertItems(Template).Concat(base.BuildItems());
           
        }
    }
}
