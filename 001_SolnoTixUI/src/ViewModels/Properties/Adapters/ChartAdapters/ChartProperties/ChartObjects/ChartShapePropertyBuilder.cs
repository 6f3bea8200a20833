/*
 * Exposes a labeled chart shape template as editable property items: label font and visibility,
 * border style, width and color, and fill color. Each item pairs a getter lambda that reads the
 * template with a setter lambda that writes back into it, so edits go straight into the template
 * given to the constructor. The overrides of BuildItems and SubgroupKey are how this builder
 * supplies its items and group title to the base class.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.Helpers;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.Templates.Implementation.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.Helpers;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartObjects
{
    /// <summary>
    /// Represents standard chart shape template properties factory.
    /// </summary>
    public class ChartShapePropertyBuilder : ChartObjectsPropertyBuilderBase
    {
        /// <summary>
        /// Localization key of the title item placed last in BuildItems, after the border and fill
        /// items.
        /// </summary>
        internal const string GroupColorsKey = "ChartTemplateProperty_Group_Colors";
        /// <summary>
        /// Every getter and setter lambda in BuildItems reads and writes this one template.
        /// </summary>
        private readonly LabeledChartShapeTemplate _template;

        /// <summary>
        /// Set once in the constructor from the caller's key, so the title is chosen by the caller
        /// rather than fixed as in CommentPropertyBuilder.
        /// </summary>
        protected override string SubgroupKey { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChartShapePropertyBuilder"/> class.
        /// </summary>
        /// <param name="localizationRegistry">Localization registry.</param>
        /// <param name="template">Template to build properties for.</param>
        /// <param name="subGroupKey">Localization key to use as group title of template parameters.</param>
        public ChartShapePropertyBuilder(ILocalizationRegistry localizationRegistry, LabeledChartShapeTemplate template, string subGroupKey)
            : base(localizationRegistry)
        {
            _template = template;
            SubgroupKey = subGroupKey;
        }

        /// <summary>
        /// Creates properties collection.
        /// </summary>
        /// <returns>Array of unreadonly properties collection.</returns>
        protected override IEnumerable<ItemBase> BuildItems()
        {
            // A new array is built on each call. Setters treat a null edit in different ways:
            // border style and width ignore null and keep the current value, while label
            // visibility turns null into false through GetValueOrDefault. The item limits width to
            // 1 through 10, and the int cast truncates, so 3.7 is stored as 3. Each read wraps a
            // color in a new ColorModel, and each write converts it back to a drawing color. The
            // array lists font and visibility, then the labels title, then the border and fill
            // items, then the colors title.
            return new ItemBase[]
            {
                new FontPropertyItem(LocalizationRegistry, () => _template.LabelFont.ToFontModel(),
                    v => _template.LabelFont = v.ToFontTemplate(),
                    "ChartPropertiesConstants_Common_Font"),
                new ShowHidePropertyItem(LocalizationRegistry, () => _template.LabelVisiblity,
                    v => _template.LabelVisiblity = v.GetValueOrDefault(),
                    "ChartPropertiesConstants_Common_Visibility"),
                new GroupTitlePropertyItem(LocalizationRegistry, "ChartPropertiesConstants_ChartObjects_Labels"),
                new LineTypePropertyItem(LocalizationRegistry, () => (DashStyle?)_template.BorderStyle,
                    v => { if (v != null) _template.BorderStyle = v.Value; },
                    "ChartPropertiesConstants_ChartObjects_Shapes_BorderStyle"),
                new NumericPropertyItem(LocalizationRegistry, () => (double?)_template.BorderWidth,
                    v => { if (v != null) _template.BorderWidth = (int)v.Value; },
                    BorderWidthKey)
                    {MinValue = 1, MaxValue = 10},
                new ColorPropertyItem(LocalizationRegistry, () => new ColorModel {Color = _template.BorderColor.ToMediaColor()},
                    v => _template.BorderColor = v.Color.ToDrawingColor(),
                    BorderColorKey),
                new ColorPropertyItem(LocalizationRegistry, () => new ColorModel {Color = _template.BrushColor.ToMediaColor()},
                    v => _template.BrushColor = v.Color.ToDrawingColor(),
                    FillColorKey),
                new GroupTitlePropertyItem(LocalizationRegistry, GroupColorsKey)
            };
        }        
    }
}
