/*
 * Builds the items for a chart line that carries a balloon: the balloon's font, border colour and
 * label colour, then a Labels group title, then the shared line style, width and colour items. The
 * balloon template is also a ChartLineTemplate, so one object serves both halves. Every lambda
 * reads Template at call time, so edits go straight to that object.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartObjects
{
    using System.Collections.Generic;

    using IxneDor.Collections;
    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.Helpers;
    using GALVENO.UI.ViewModels.Properties;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;

    using SolnoTix.Charts.Templates.Implementation.ChartObjects;
    using SolnoTix.UI.ViewModels.Properties.Helpers;
    using SolnoTix.UI.ViewModels.Properties.PropertyItems;

    public class ChartLineWithBalloonTemplatePropertyBuilder : ChartObjectsPropertyBuilderBase
    {
        /// <summary>
        /// Protected, so derived builders can bind further items to the same template.
        /// </summary>
        protected ChartLineWithBaloonTemplate Template { get; }

        protected override string SubgroupKey { get; }

        public ChartLineWithBalloonTemplatePropertyBuilder(
            ILocalizationRegistry localizationRegistry, 
            ChartLineWithBaloonTemplate template, 
            string subgroupKey)
            : base(localizationRegistry) 
        {
            Template = template;
            SubgroupKey = subgroupKey;
        }

        protected override IEnumerable<ItemBase> BuildItems()
        {
            // The Labels title follows the three balloon items it heads, the same
            // title-after-items order used for the ruler and alert lists. The array is then
            // concatenated with the line items.
            return
                new ItemBase[]
                    {
                        new FontPropertyItem(
                            LocalizationRegistry,
                            () => ModelHelper.ToFontModel(Template.Balloon.Font),
                            value => Template.Balloon.Font = ModelHelper.ToFontTemplate(value)),

                        new ColorPropertyItem(
                            LocalizationRegistry,
                            () => new ColorModel { Color = ColorHelper.ToMediaColor(Template.Balloon.BorderColor) },
                            value => Template.Balloon.BorderColor = ColorHelper.ToDrawingColor(value.Color),
                            BorderColorKey),

                        new ColorPropertyItem(
                            LocalizationRegistry,
                            () => new ColorModel { Color = ColorHelper.ToMediaColor(Template.Balloon.LabelColor) },
                            value => Template.Balloon.LabelColor = ColorHelper.ToDrawingColor(value.Color),
                            "ChartPropertiesConstants_Trading_LabelColor"),

                        new GroupTitlePropertyItem(LocalizationRegistry, "ChartPropertiesConstants_ChartObjects_Labels"),
                    }.Concat(this.BuildChartLineItems(this.Template));
        }
    }
}
