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
    /// Represents fibonacci arc template properties builder.
    /// </summary>
    public class FibonacciArcPropertyBuilder : MultiLineObjectPropertyBuilder
    {
        /// <summary>
        /// The only template reference in this builder, since the base constructor receives just
        /// the subgroup key.
        /// </summary>
        private readonly FibonacciArcTemplate _arcTemplate;

        /// <summary>
        /// This override gives the base class the template for the shared multi-line items. The
        /// base has no other path to it.
        /// </summary>
        protected override MultiLineObjectTemplate Template => _arcTemplate;

        /// <summary>
        /// Initializes a new instance of the <see cref="FibonacciArcPropertyBuilder"/> class.
        /// </summary>
        /// <param name="localizationRegistry">Localization registry.</param>
        /// <param name="template">Template to build properties for.</param>
        /// <param name="subgroupKey">Resource key to use as group title of template parameters.</param>
        public FibonacciArcPropertyBuilder(ILocalizationRegistry localizationRegistry, FibonacciArcTemplate template,
            string subgroupKey)
            : base(localizationRegistry, subgroupKey)
        {
            // Template must be set here, because the Template override reads this field whenever
            // the base builds its items.
            _arcTemplate = template;
        }

        /// <summary>
        /// Creates properties collection.
        /// </summary>
        /// <returns>Array of unreadonly properties collection.</returns>
        protected override IEnumerable<ItemBase> BuildItems()
        {
            // Alerts come first, then the arc-specific items, then the shared multi-line items. A
            // null from either toggle is stored as false, not ignored.
            return BuildAlertItems(_arcTemplate)
                .Concat(new ItemBase[]
                {
                    new YesNoPropertyItem(LocalizationRegistry, () => _arcTemplate.IsFull,
                        v => _arcTemplate.IsFull = v.GetValueOrDefault(),
                        "ChartPropertiesConstants_ChartObjects_DrawFullArc"),
                    new ShowHidePropertyItem(LocalizationRegistry, () => _arcTemplate.IsLabelsVisible,
                        v => _arcTemplate.IsLabelsVisible = v.GetValueOrDefault(),
                        "ChartPropertiesConstants_ChartObjects_Labels")
                })
                .Concat(base.BuildItems());
        }
    }
}
