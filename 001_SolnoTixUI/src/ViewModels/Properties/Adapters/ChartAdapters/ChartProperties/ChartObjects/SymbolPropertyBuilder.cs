/*
 * Builds the property items for a symbol chart object: a color picker and a size editor, both
 * writing straight to the template passed in, under a fixed Symbol subgroup key.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Helpers;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.Templates.Implementation.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using System.Collections.Generic;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartObjects
{
    public class SymbolPropertyBuilder : ChartObjectsPropertyBuilderBase
    {
        private readonly SymbolTemplate _template;

        protected override string SubgroupKey { get { return "ChartPropertiesConstants_ChartObjects_Symbol"; } }

        public SymbolPropertyBuilder(ILocalizationRegistry localizationRegistry, SymbolTemplate template)
            : base(localizationRegistry)
        {
            _template = template;
        }

        protected override IEnumerable<ItemBase> BuildItems()
        {
            return new ItemBase[]
            {
                new ColorPropertyItem(LocalizationRegistry,
                    () => new ColorModel { Color = _template.Color.ToMediaColor() },
                    (value) => _template.Color = value.Color.ToDrawingColor(), 
                    "ChartPropertiesConstants_ChartObjects_Color"),
                new SymbolSizePropertyItem(LocalizationRegistry,
                    () => _template.Size,
                    value =>
                    {
                        // A null size is ignored and the previous size is kept.
                        if (value != null)
                        {
                            _template.Size = value.Value;
                        }
                    }, 
                    "ChartPropertiesConstants_ChartObjects_Symbol_Size")
            };
        }
    }
}
