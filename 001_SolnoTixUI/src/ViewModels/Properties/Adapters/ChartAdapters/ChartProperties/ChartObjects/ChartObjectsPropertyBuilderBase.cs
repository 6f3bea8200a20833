/*
 * Base class for drawing-tool property builders. It files every subclass under the one
 * InstrumentChart_DrawingTools group and offers helpers that turn a ChartLineTemplate or an
 * AlertHolderTemplate into ready item arrays. The helpers take the template as an argument and
 * their lambdas close over it, so a subclass can call them for its own template or a nested one,
 * and edits write through to that object.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartObjects
{
    using System.Drawing.Drawing2D;

    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.Helpers;
    using GALVENO.UI.ViewModels.Properties;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;

    using SolnoTix.Charts.Templates.Implementation.ChartObjects;
    using SolnoTix.Charts.Templates.Interfaces;
    using SolnoTix.UI.ViewModels.Properties.Adapters.PropertyBuilders;
    using SolnoTix.UI.ViewModels.Properties.Helpers;
    using SolnoTix.UI.ViewModels.Properties.PropertyItems;

    public abstract class ChartObjectsPropertyBuilderBase : SubGroupPropertyBuilderBase
    {
        /// <summary>
        /// GroupKey returns this value for every subclass, so all drawing-tool subgroups share one
        /// group.
        /// </summary>
        internal const string ChartObjectsGroupKey = "InstrumentChart_DrawingTools";

        /// <summary>
        /// Internal, so any class in the assembly can read these scale defaults from one place.
        /// </summary>
        internal const int BaseScaleDecimalPlaces = 2;

        internal const double BaseScaleIncrement = 0.1;

        protected override string GroupKey
        {
            get
            {
                return ChartObjectsGroupKey;
            }
        }

        protected ChartObjectsPropertyBuilderBase(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry) { }

        /// <summary>
        /// Returns style, width and colour, in that order; each call makes a new array with new
        /// items bound to the given template.
        /// </summary>
        protected ItemBase[] BuildChartLineItems(ChartLineTemplate template)
        {
            return
                new ItemBase[]
                    {
                        new LineTypePropertyItem(
                            this.LocalizationRegistry,
                            () => template.Style,
                            value =>
                                {
                                    // A cleared style selection is ignored rather than reset.
                                    if (value != null)
                                    {
                                        template.Style = value.Value;
                                    }
                                },
                            "ChartPropertiesConstants_ChartObjects_Style"),

                        new NumericPropertyItem(
                            this.LocalizationRegistry,
                            () => template.Width,
                            value =>
                             {
                                 // A null edit keeps the old width; otherwise the cast truncates
                                 // the value to an int, within the item's MinValue 1 and MaxValue
                                 // 10, so 3.9 gives 3.
                                 if (value != null)
                                 {
                                     template.Width = (int)value;
                                 }
                             },
                            "ChartPropertiesConstants_ChartObjects_Width") { MinValue = 1, MaxValue = 10 },

                        new ColorPropertyItem(
                            this.LocalizationRegistry,
                            () => new ColorModel { Color = ColorHelper.ToMediaColor(template.Color) },
                            value => template.Color = ColorHelper.ToDrawingColor(value.Color),
                            "ChartPropertiesConstants_ChartObjects_Color"),
                    };
        }

        /// <summary>
        /// Returns sound, recurrence and the enabled flag, then the Alert group title after them.
        /// For the enabled flag, a null edit becomes false through GetValueOrDefault.
        /// </summary>
        protected ItemBase[] BuildAlertItems(AlertHolderTemplate template)
        {
            return new ItemBase[]
            {
                new SoundPropertyItem(
                    LocalizationRegistry,
                    () => template.SoundName,
                    value => template.SoundName = value,
                    "ChartInstrumentProperty_Alert_Sound"),

                new AlertRecurrencyPropertyItem(
                    LocalizationRegistry,
                    () => template.Recurrency,
                    value =>
                    {
                        // A null recurrence is ignored, unlike the sound setter above, which
                        // assigns whatever value it receives.
                        if (value != null)
                        {
                            template.Recurrency = value.Value;
                        }
                    },
                    "ChartInstrumentProperty_Alert_Recurrency"),

                new YesNoPropertyItem(
                    LocalizationRegistry,
                    () => template.IsEnabled,
                    value => template.IsEnabled = value.GetValueOrDefault(),
                    "ChartInstrumentProperty_Alert_IsEnabledKey"),

                new GroupTitlePropertyItem(
                    LocalizationRegistry,
                    "ChartInstrumentProperty_Alert"),
            };
        }
    }

}
