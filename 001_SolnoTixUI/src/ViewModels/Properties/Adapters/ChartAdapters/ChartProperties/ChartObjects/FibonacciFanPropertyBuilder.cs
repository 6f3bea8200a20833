using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.Templates.Implementation.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartObjects
{
    /// <summary>
    /// Represents fibonacci fan template properties builder.
    /// </summary>
    public class FibonacciFanPropertyBuilder : MultiLineObjectPropertyBuilder
    {
        /// <summary>
        /// The only template reference in this builder. The base reaches it through the Template
        /// override.
        /// </summary>
        private readonly FibonacciFanTemplate _fanTemplate;

        /// <summary>
        /// This override supplies the template to the base class for the shared multi-line items.
        /// </summary>
        protected override MultiLineObjectTemplate Template => _fanTemplate;

        /// <summary>
        /// Initializes a new instance of the <see cref="FibonacciFanPropertyBuilder"/> class.
        /// </summary>
        /// <param name="localizationRegistry">Localization registry.</param>
        /// <param name="template">Template to build properties for.</param>
        /// <param name="subgroupKey">Resource key to use as group title of template parameters.</param>
        public FibonacciFanPropertyBuilder(ILocalizationRegistry localizationRegistry, FibonacciFanTemplate template,
            string subgroupKey)
            : base(localizationRegistry, subgroupKey)
        {
            // Must be set before BuildItems runs, because the Template override returns this
            // field.
            _fanTemplate = template;
        }

        /// <summary>
        /// Creates properties collection.
        /// </summary>
        /// <returns>Array of unreadonly properties collection.</returns>
        protected override IEnumerable<ItemBase> BuildItems()
        {
            // Extension here is a yes/no flag, not the extension choice used by the channel
            // builders, though it shares the same label key. A null from either toggle is stored
            // as false.
            return BuildAlertItems(_fanTemplate)
                .Concat(new ItemBase[]
                {
                    new YesNoPropertyItem(LocalizationRegistry, () => _fanTemplate.IsExtendLines,
                        v => _fanTemplate.IsExtendLines = v.GetValueOrDefault(),
                        "ChartPropertiesConstants_ChartObjects_LinesExtending"),
                    new ShowHidePropertyItem(LocalizationRegistry, () => _fanTemplate.IsLabelsVisible,
                        v => _fanTemplate.IsLabelsVisible = v.GetValueOrDefault(),
                        "ChartPropertiesConstants_ChartObjects_Labels")
                })
                .Concat(base.BuildItems());
        }
    }
}
