/*
 * Adds deviation and line extending items to the channel properties of a deviation channel
 * template. Alert items come first, then these two items, then whatever the base channel builder
 * yields. The base builder receives the same template and group key through its constructor.
 */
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
    /// Represents deviation channel template properties builder.
    /// </summary>
    public class DeviationChannelPropertyBuilder : ChannelObjectPropertyBuilder
    {
        /// <summary>
        /// Limits, step and shown decimals for the deviation editor. Values run from 0.01 to 100,
        /// and with two digits and a 0.01 step each increment is visible, for example 1.00 to 1.01.
        /// </summary>
        internal const double DeviationMinValue = 0.01;
        internal const double DeviationMaxValue = 100;
        internal const double DeviationIncrementValue = 0.01;
        internal const int DeviationDecimalDigitsValue = 2;

        /// <summary>
        /// Kept in its derived type so Deviation and Extending can be reached. The base constructor
        /// also gets this template.
        /// </summary>
        private readonly DeviationChannelTemplate _template;
        /// <summary>
        /// Label key for the deviation item, chosen by the caller rather than fixed.
        /// </summary>
        private readonly string _deviationKey;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviationChannelPropertyBuilder"/> class.
        /// </summary>
        /// <param name="localizationRegistry">Localization registry.</param>
        /// <param name="template">Template to build properties for.</param>
        /// <param name="subgroupKey">Localization key to use as group title of template parameters.</param>
        /// <param name="deviationKey">Localization key to use as label for <see cref="DeviationChannelTemplate.Deviation"/>.</param>
        public DeviationChannelPropertyBuilder(ILocalizationRegistry localizationRegistry, DeviationChannelTemplate template, string subgroupKey, string deviationKey)
            : base(localizationRegistry, template, subgroupKey)
        {
            _template = template;
            _deviationKey = deviationKey;
        }

        protected override IEnumerable<ItemBase> BuildItems()
        {
            // Both setters skip null, which keeps the current deviation or extending value.
            // base.BuildItems() is concatenated last, so the base channel items appear after
            // deviation and extending.
            return BuildAlertItems(_template)
                .Concat(new ItemBase[]
                {
                    new NumericPropertyItem(LocalizationRegistry, () => _template.Deviation,
                            v => { if (v != null) _template.Deviation = v.Value; },
                            _deviationKey)
                        {MinValue = DeviationMinValue, MaxValue = DeviationMaxValue, Increment = DeviationIncrementValue,
                        FormatInfo = SolnoTix.DataFormatter.GetNumberFormat(DeviationDecimalDigitsValue)},
                    new LineExtendingsPropertyItem(LocalizationRegistry, () => _template.Extending,
                            v => { if (v != null) _template.Extending = v.Value; },
                            "ChartPropertiesConstants_ChartObjects_LineExtending"),
                })
                .Concat(base.BuildItems());
        }
    }
}
