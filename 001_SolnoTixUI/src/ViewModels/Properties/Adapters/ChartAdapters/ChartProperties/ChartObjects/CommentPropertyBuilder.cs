/*
 * Turns a comment template into editable property items for floating, border, transparency, fill,
 * text alignment and font. Each item pairs a getter lambda that reads the template with a setter
 * lambda that writes back into it. The fixed SubgroupKey supplies the group title, and the
 * BuildItems override supplies the items through the base class.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.ChartObjects;
using SolnoTix.Charts.Templates.Implementation.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.Helpers;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using System.Collections.Generic;
using GALVENO.UI.Helpers;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartObjects
{
    /// <summary>
    /// Adapter of comment properties to factories.
    /// </summary>
    public class CommentPropertyBuilder : ChartObjectsPropertyBuilderBase
    {
        /// <summary>
        /// This is the only state. All lambdas in BuildItems close over it, so edits land on the
        /// template given to the constructor.
        /// </summary>
        private readonly CommentTemplate _template;

        /// <summary>
        /// The key is fixed here, unlike the shape builder, which takes its key from the caller.
        /// </summary>
        protected override string SubgroupKey => "ChartPropertiesConstants_ChartObjects_Comment";

        /// <summary>
        /// Initializes a new instance of the <see cref="CommentPropertyBuilder"/> class.
        /// </summary>
        /// <param name="localizationRegistry">Localization registry.</param>
        /// <param name="template">Template to build properties for.</param>
        public CommentPropertyBuilder(ILocalizationRegistry localizationRegistry, CommentTemplate template)
            : base(localizationRegistry)
        {
            _template = template;
        }

        /// <summary>
        /// Builds a fresh array on each call and adds no group title items of its own.
        /// </summary>
        protected override IEnumerable<ItemBase> BuildItems()
        {
            // The floating, border style, border width and transparency setters skip null, so a
            // cleared edit keeps the old value. Width is held to 1 through 10 and truncated by the
            // int cast, so 4.9 becomes 4. Alignment is assigned as given, with no null check. Font
            // and colors are converted between template and view model types on every read and
            // write.
            return new ItemBase[]
            {
                new YesNoPropertyItem(LocalizationRegistry, () => _template.Floating,
                    v => { if (v != null) _template.Floating = v.Value; },
                    "ChartPropertiesConstants_ChartObjects_Float"),
                new LineTypePropertyItem(LocalizationRegistry, () => _template.BorderStyle,
                    v => { if (v != null) _template.BorderStyle = v.Value; },
                    "ChartPropertiesConstants_ChartObjects_Shapes_BorderStyle"),
                new NumericPropertyItem(LocalizationRegistry, () => (double?)_template.BorderWidth,
                    v => { if (v != null) _template.BorderWidth = (int)v.Value; },
                    BorderWidthKey)
                    {MinValue = 1, MaxValue = 10},
                new ColorPropertyItem(LocalizationRegistry, () => new ColorModel {Color = _template.BorderColor.ToMediaColor()},
                    v => _template.BorderColor = v.Color.ToDrawingColor(),
                    BorderColorKey),
                new YesNoPropertyItem(LocalizationRegistry, () => _template.Transparency,
                    v => { if (v != null) _template.Transparency = v.Value; },
                    "ChartPropertiesConstants_ChartObjects_Transparency"),
                new ColorPropertyItem(LocalizationRegistry, () => new ColorModel {Color = _template.BrushColor.ToMediaColor()},
                    v => _template.BrushColor = v.Color.ToDrawingColor(),
                    FillColorKey),
                new StringAlignmentPropertyItem(LocalizationRegistry, () => _template.Alignment, 
                    v => _template.Alignment = v,
                    "ChartPropertiesConstants_ChartObjects_TextAlignment"),
                new FontPropertyItem(LocalizationRegistry, () => _template.Font.ToFontModel(),
                    v => _template.Font = v.ToFontTemplate(),
                    "ChartPropertiesConstants_Common_Font")
            };
        }
    }
}
