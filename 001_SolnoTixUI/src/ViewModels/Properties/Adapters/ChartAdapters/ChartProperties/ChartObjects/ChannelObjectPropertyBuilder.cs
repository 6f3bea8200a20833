/*
 * Extends the plain chart-line items with a line-source choice for a channel template. The class
 * keeps its own typed reference so that LineSource is reachable, while the base works on the same
 * object as a ChartLineTemplate.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartObjects
{
    using System.Collections.Generic;

    using IxneDor.Collections;
    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.ViewModels.Properties;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;

    using SolnoTix.Charts.Templates.Implementation.ChartObjects;
    using SolnoTix.UI.ViewModels.Properties.PropertyItems;

    public class ChannelObjectPropertyBuilder : ChartLinePropertyBuilder
    {
        private readonly ChannelObjectTemplate _template;

        public ChannelObjectPropertyBuilder(ILocalizationRegistry localizationRegistry, ChannelObjectTemplate template, string subgroupKey)
            : base(localizationRegistry, template, subgroupKey)
        {
            _template = template;
        }

        /// <summary>
        /// A null selection is ignored and the current source is kept. The line-source item is the
        /// first argument to Concat, and the base's style, width and colour items are the second.
        /// </summary>
        protected override IEnumerable<ItemBase> BuildItems()
        {
            ItemBase[] self =
                {
                    new LineSourcesPropertyItem(
                        this.LocalizationRegistry,
                        () => this._template.LineSource,
                        value =>
                            {
                                if (value != null)
                                {
                                    this._template.LineSource = value.Value;
                                }
                            },
                        "ChartPropertiesConstants_ChartObjects_Channels_LineSource")
                };
            return ArrayExtension.Concat(self, base.BuildItems());
        }
    }
}
