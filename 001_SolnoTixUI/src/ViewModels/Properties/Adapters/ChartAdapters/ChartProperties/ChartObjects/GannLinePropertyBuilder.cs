/*
 * Builds the property items for a Gann line: alert items, then the line items from
 * ChartLinePropertyBuilder, then an editor for BaseScale.
 */
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.Templates.Implementation.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using System.Collections.Generic;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartObjects
{
    public class GannLinePropertyBuilder : ChartLinePropertyBuilder
    {
        private readonly GannLineTemplate _template;

        /// <summary>
        /// The base class receives only template.Line and a fixed subgroup key, so it edits the
        /// line while this class edits BaseScale on the full template.
        /// </summary>
        public GannLinePropertyBuilder(ILocalizationRegistry localizationRegistry, GannLineTemplate template)
            : base(localizationRegistry, template.Line, "ChartPropertiesConstants_ChartObjects_GannLine")
        {
            _template = template;
        }

        protected override IEnumerable<ItemBase> BuildItems()
        {
            var items = new ItemBase[]
            {
                new NumericPropertyItem(LocalizationRegistry,
                    () => (double)_template.BaseScale,
                    value =>
                    {
                        // A null value is ignored and the previous scale stays. Other builders
                        // instead write a default on null.
                        if (value != null)
                        {
                            _template.BaseScale = (decimal)value;
                        }
                    }, 
                    "ChartPropertiesConstants_ChartObjects_BaseScale")
                {
                    // Shows two decimal places. The bounds are decimal's full range cast to
                    // double, so the editor's limits match what the decimal BaseScale can hold.
                    FormatInfo = SolnoTix.DataFormatter.GetNumberFormat(2),
                    Increment = BaseScaleIncrement,
                    MaxValue = (double)decimal.MaxValue,
                    MinValue = (double)decimal.MinValue,
                }
            };
            // The scale item comes after the base line items here, whereas the Fibonacci builders
            // put their own items before the base ones.
            return new[]
            {
                BuildAlertItems(_template),
                base.BuildItems(),            
                items
            }.Concat();
        }
    }
}
