/*
 * Base for builders that each produce exactly one property group. A subclass names the group and
 * subgroup and yields the items, and Build wraps them in a one-element PropertyGroup array. Shared
 * helpers serve subclasses. BuildLineItems binds width, style and colour items to a LineTemplate.
 * GetEnumModels and GetModels turn enum values into localised ItemModel<Enum> entries for pickers.
 * The localisation registry comes from the LocalizableObject base.
 */
using System;
using System.Drawing.Drawing2D;
using System.Linq;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using GALVENO.Services.Localization;
using GALVENO.UI.Helpers;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.PropertyBuilders
{
    public abstract class SubGroupPropertyBuilderBase : LocalizableObject
    {
        #region Constants

        /// <summary>
        /// Bounds for the width editors made by BuildLineItems. They are internal so other builders
        /// in the assembly can apply the same range.
        /// </summary>
        internal const int WidthMinValue = 1;
        internal const int WidthMaxValue = 10;
        protected const string BackgroundColorKey = "ChartTemplateProperty_BackgroundColor";
        internal const string FillColorKey = "ChartPropertiesConstants_Common_FillColor";
        protected const string BorderColorKey = "ChartPropertiesConstants_Common_BorderColor";
        protected const string BorderWidthKey = "ChartPropertiesConstants_ChartObjects_Shapes_BorderWidth";
        protected const string TextColorKey = "ChartTemplateProperty_TextColor";

        #endregion
        #region Properties

        protected abstract string GroupKey { get; }

        protected abstract string SubgroupKey { get; }

        #endregion
        #region Constructor
        protected SubGroupPropertyBuilderBase(ILocalizationRegistry localizationRegistry) :
            base(localizationRegistry)
        {
        }

        #endregion
        #region Methods

        #region Public
        /// <summary>
        /// BuildItems is enumerated on every call, so the items are created anew each time if the
        /// subclass yields new instances.
        /// </summary>
        public PropertyGroup[] Build()
        {
            return new PropertyGroup[]
            {
                new PropertyGroup
                {
                    GroupKey = GroupKey,
                    SubGroupKey = SubgroupKey,
                    Properties = BuildItems().ToArray()
                }
            };
        }

        #endregion
        #region Protected

        protected abstract System.Collections.Generic.IEnumerable<ItemBase> BuildItems();

        /// <summary>
        /// The items read and write the given template instance directly. The key parameters
        /// default to line labels so that callers can relabel the same three items, for example for
        /// borders. The colour item converts the colour between drawing and media types on every
        /// read and every write.
        /// </summary>
        protected ItemBase[] BuildLineItems(LineTemplate template, string styleKey = "ChartTemplateProperty_LineStyle", string colorKey = "ChartPropertiesConstants_Common_LineColor", string widthKey = "ChartPropertiesConstants_Common_LineWidth")
        {
            return new ItemBase[]
            {
                new NumericPropertyItem(LocalizationRegistry, () => template.Width, value =>
                {
                    // Null is ignored and the previous width is kept, while a value such as 2.6 is
                    // truncated to 2.
                    if (value != null) template.Width = (int)value;
                }, widthKey)
                {
                    MinValue = WidthMinValue,
                    MaxValue = WidthMaxValue
                },
                new LineTypePropertyItem(LocalizationRegistry, () => template.Style, value =>
                {
                    // Null is ignored, and any other value is cast to DashStyle.
                    if (value != null) template.Style = (DashStyle) value;
                }, styleKey),
                new ColorPropertyItem(LocalizationRegistry, () => new ColorModel{Color = template.Color.ToMediaColor()}, value => template.Color = value.Color.ToDrawingColor(), colorKey)
            };
        }

        #endregion
        #endregion

        #region Helper Methods

        protected ItemModel<Enum>[] GetEnumModels<T>(params T[] items)
        {
            // Each model's Value is cast with as Enum, so a value that is not an enum ends up as a
            // null value in its model.
            return LocalizationRegistry.CurrentProvider.GetModels(items)
                .Select(e => new ItemModel<Enum>(e.Name, e.Value as Enum))
                .ToArray();
        }

        /// <summary>
        /// Every value of the enumeration <typeparamref name="T"/>, localised and wrapped as an
        /// Enum model.
        /// </summary>
        protected ItemModel<Enum>[] GetModels<T>() where T : struct
        {
            return GetEnumModels(IxneDor.Helpers.EnumHelper.GetValues<T>());
        }

        #endregion
    }
}
