using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.Templates.Implementation.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartObjects
{
    /// <summary>
    /// Represents fibonacci channel template properties builder.
    /// </summary>
    public class FibonacciChannelPropertyBuilder : MultiLineObjectPropertyBuilder
    {
        /// <summary>
        /// The only template reference in this builder. The base reaches it through the Template
        /// override.
        /// </summary>
        private readonly FibonacciChannelTemplate _channelTemplate;

        /// <summary>
        /// This override supplies the template to the base class for the shared multi-line items.
        /// </summary>
        protected override MultiLineObjectTemplate Template => _channelTemplate;

        /// <summary>
        /// Initializes a new instance of the <see cref="FibonacciChannelPropertyBuilder"/> class.
        /// </summary>
        /// <param name="localizationRegistry">Localization registry.</param>
        /// <param name="template">Template to build properties for.</param>
        /// <param name="subgroupKey">Localization key to use as group title of template parameters.</param>
        public FibonacciChannelPropertyBuilder(ILocalizationRegistry localizationRegistry, FibonacciChannelTemplate template,
            string subgroupKey)
            : base(localizationRegistry, subgroupKey)
        {
            // Must be set before BuildItems runs, because the Template override returns this
            // field.
            _channelTemplate = template;
        }

        /// <summary>
        /// Creates properties collection.
        /// </summary>
        /// <returns>Array of unreadonly properties collection.</returns>
        protected override IEnumerable<ItemBase> BuildItems()
        {
            // Null edits are not ignored here. GetValueOrDefault stores false for labels and the
            // enum default for the extension.
            return BuildAlertItems(_channelTemplate)
                .Concat(new ItemBase[]
                {                    
                    new ShowHidePropertyItem(LocalizationRegistry, () => _channelTemplate.IsLabelsVisible,
                        v => _channelTemplate.IsLabelsVisible = v.GetValueOrDefault(),
                        "ChartPropertiesConstants_ChartObjects_Labels"),
                    new LineExtendingsPropertyItem(LocalizationRegistry, () => _channelTemplate.LinesExtending,
                        v => _channelTemplate.LinesExtending = v.GetValueOrDefault(), 
                        "ChartPropertiesConstants_ChartObjects_LinesExtending")
                })
                .Concat(base.BuildItems());
        }
    }
}
