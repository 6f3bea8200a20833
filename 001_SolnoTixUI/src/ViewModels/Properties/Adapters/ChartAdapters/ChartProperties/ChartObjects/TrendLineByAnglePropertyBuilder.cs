/*
 * Builds the property items for a trend line drawn by angle. Alert items come first, then four
 * label toggles (percent change, absolute change, angle, start/end), the label font, a labels
 * group title, line extending, and last the items from ChartLinePropertyBuilder. Every item reads
 * and writes the template given to the constructor.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.Templates.Implementation.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.Helpers;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using System.Collections.Generic;
using System.Linq;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartObjects
{
    public class TrendLineByAnglePropertyBuilder : ChartLinePropertyBuilder
    {
        private readonly TrendLineByAngleTemplate _template;

        /// <summary>
        /// The whole template goes to the base class, so its line items and these items edit the
        /// same object.
        /// </summary>
        public TrendLineByAnglePropertyBuilder(ILocalizationRegistry localizationRegistry, TrendLineByAngleTemplate template, string subgroupKey)
            : base(localizationRegistry, template, subgroupKey)
        {
            _template = template;
        }

        protected override IEnumerable<ItemBase> BuildItems()
        {
            // The items are joined with the base items and materialized into an array once. That
            // fixes this group before the alert items are put in front.
            var items = new ItemBase[]
            {
                new ShowHidePropertyItem(LocalizationRegistry, 
                    () => _template.PercentChangeLabelVisiblity,
                    value => _template.PercentChangeLabelVisiblity = value.GetValueOrDefault(), 
                    "TrendLineTemplate_PercentChangeLabelVisiblity"),
                new ShowHidePropertyItem(LocalizationRegistry, 
                    () => _template.AbsoluteChangeLabelVisiblity,
                    value => _template.AbsoluteChangeLabelVisiblity = value.GetValueOrDefault(), 
                    "TrendLineTemplate_AbsoluteChangeLabelVisiblity"),
                new ShowHidePropertyItem(LocalizationRegistry, 
                    () => _template.AngleLabelVisibility,
                    value => _template.AngleLabelVisibility = value.GetValueOrDefault(), 
                    "TrendLineByAngleTemplate_AngleLabelVisibility"),
                new ShowHidePropertyItem(LocalizationRegistry, 
                    () => _template.StartEndLabelVisiblity,
                    value => _template.StartEndLabelVisiblity = value.GetValueOrDefault(), 
                    "TrendLineTemplate_StartEndLabelVisiblity"),
                new FontPropertyItem(LocalizationRegistry, 
                    () => ModelHelper.ToFontModel(_template.LabelFont), 
                    value => _template.LabelFont = ModelHelper.ToFontTemplate(value), 
                    "ChartPropertiesConstants_Common_Font"),
                new GroupTitlePropertyItem(LocalizationRegistry, "ChartPropertiesConstants_ChartObjects_Labels"),
                new LineExtendingsPropertyItem(LocalizationRegistry,
                    () => _template.LineExtending,
                    value => _template.LineExtending = value.GetValueOrDefault(),
                    "ChartPropertiesConstants_ChartObjects_LinesExtending")
            }.Concat(base.BuildItems()).ToArray();

            // Alert items are placed ahead of everything else. Compared with
            // TrendLinePropertyBuilder, the only extra item is the angle label toggle.
            return BuildAlertItems(_template).Concat(items);
        }
    }
}
