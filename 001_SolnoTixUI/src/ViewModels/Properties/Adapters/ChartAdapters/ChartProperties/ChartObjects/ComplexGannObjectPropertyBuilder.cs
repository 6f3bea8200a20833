/*
 * Lists the editable properties of a complex Gann object template: alert items first, then the
 * base scale, then the minor and major line settings, each group followed by its title item. Items
 * come from the base helpers BuildAlertItems and BuildChartLineItems, joined with arrays built
 * here. All setters write back into the template given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.Templates.Implementation.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartObjects
{
    /// <summary>
    /// Represents gann grid/fan template properties factory.
    /// </summary>
    public class ComplexGannObjectPropertyBuilder : ChartObjectsPropertyBuilderBase
    {
        /// <summary>
        /// Title key of the item placed right after the base scale item.
        /// </summary>
        private const string GroupCalculationsKey = "ChartTemplateProperty_Calculations";
        private readonly ComplexGannObjectTemplate _template;

        /// <summary>
        /// Taken from the constructor, so the caller picks the group title.
        /// </summary>
        protected override string SubgroupKey { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComplexGannObjectPropertyBuilder"/> class.
        /// </summary>
        /// <param name="localizationRegistry">Localization registry.</param>
        /// <param name="template">Template to build properties for.</param>
        /// <param name="subgroupKey">Resource key to use as group title of template parameters.</param>
        public ComplexGannObjectPropertyBuilder(ILocalizationRegistry localizationRegistry, ComplexGannObjectTemplate template, string subgroupKey)
            : base(localizationRegistry)
        {
            _template = template;
            SubgroupKey = subgroupKey;
        }

        /// <summary>
        /// Creates properties collection.
        /// </summary>
        /// <returns>Array of unreadonly properties collection.</returns>
        protected override IEnumerable<ItemBase> BuildItems()
        {
            // MinorLine and MajorLine are read when this method runs, since they are arguments to
            // BuildChartLineItems. The base scale setter skips null and casts the double back to
            // decimal. Its bounds are the decimal range converted to double, it shows two
            // decimals, and it steps by BaseScaleIncrement from the base class. Title items follow
            // their group: base scale then the calculations title, minor line items then the minor
            // title, major line items then the major title.
            return BuildAlertItems(_template)
                .Concat(new ItemBase[]
                {
                    new NumericPropertyItem(LocalizationRegistry, () => (double?)_template.BaseScale,
                        v => { if (v != null) _template.BaseScale = (decimal)v.Value; },
                        "ChartPropertiesConstants_ChartObjects_BaseScale")
                        {FormatInfo = SolnoTix.DataFormatter.GetNumberFormat(2),
                        Increment = BaseScaleIncrement,
                        MinValue = (double)decimal.MinValue, MaxValue = (double)decimal.MaxValue},
                    new GroupTitlePropertyItem(LocalizationRegistry, GroupCalculationsKey)
                })
                .Concat(BuildChartLineItems(_template.MinorLine))
                .Concat(new ItemBase[]
                {
                    new GroupTitlePropertyItem(LocalizationRegistry, "ChartTemplateProperty_ChartObjects_Gann_MinorLine"),
                })
                .Concat(BuildChartLineItems(_template.MajorLine))
                .Concat(new ItemBase[]
                {
                    new GroupTitlePropertyItem(LocalizationRegistry, "ChartTemplateProperty_ChartObjects_MajorLine"),
                });
        }
    }
}
