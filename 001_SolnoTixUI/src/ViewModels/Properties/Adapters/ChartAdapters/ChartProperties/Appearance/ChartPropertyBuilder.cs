/*
 * Exposes the chart appearance template's ruler, surface, grid-line and spread settings as a
 * lazily built list of editable property items for the "MainMenu_Charts" subgroup. Each item gets
 * a getter and a setter lambda that read and write the shared AppearanceTemplates instance
 * directly, so an edit lands in the template when the setter runs. Colours pass between the
 * template's drawing colours and the UI's media colours through ColorHelper, and fonts pass
 * through ModelHelper. Numeric edits carry range limits and are cast to the template's integer or
 * byte fields.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.Appearance
{
    using System;
    using System.Collections.Generic;

    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.Helpers;
    using GALVENO.UI.ViewModels.Properties;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;

    using SolnoTix.Charts.Templates.Implementation;
    using SolnoTix.Charts.Templates.Interfaces;
    using SolnoTix.UI.ViewModels.Properties.Helpers;
    using SolnoTix.UI.ViewModels.Properties.PropertyItems;

    public class ChartPropertyBuilder : AppearancePropertyBuilderBase
    {
        #region Constants and Fields

        /// <summary>
        /// Localization keys passed as captions to the items built below.
        /// </summary>
        private const string SplitterColorKey = "ChartTemplateProperty_SplitterColor";

        private const string VerticalRulerWidthKey = "ChartTemplateProperty_Ruler_VeriticalRulerWidth";

        private const string SpreadOpacityKey = "ChartTemplateProperty_Spread_SpreadOpacity";

        private const string SpreadColorKey = "ChartTemplateProperty_Spread_SpreadColor";

        private const string DomainsBackgroundColorKey = "ChartTemplateProperty_Domain_DomainsBackgroundColor";

        /// <summary>
        /// The template that every item lambda reads and writes; the constructor guarantees it is
        /// not null.
        /// </summary>
        private readonly AppearanceTemplates _template;

        #endregion

        #region Constructors and Destructors

        public ChartPropertyBuilder(ILocalizationRegistry localizationRegistry, AppearanceTemplates template)
            : base(localizationRegistry)
        {
            // BuildItems dereferences _template only inside lambdas, so without this check a null
            // would surface later, when an item first reads or writes.
            if (template == null)
            {
                throw new ArgumentNullException("template");
            }

            _template = template;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Localization key of the subgroup these items belong to.
        /// </summary>
        protected override string SubgroupKey
        {
            get
            {
                return "MainMenu_Charts";
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// An iterator: items are created each time the sequence is enumerated, in yield order, and
        /// the template is not read until an item's getter runs.
        /// </summary>
        protected override IEnumerable<ItemBase> BuildItems()
        {
            // A null edit is ignored and the old width is kept; otherwise the int cast truncates
            // the double, so 12.7 becomes 12. Only an upper bound of 1000 is set here.
            yield return
                new NumericPropertyItem(
                    LocalizationRegistry,
                    () => _template.Ruler.VeriticalRulerWidth,
                    delegate(double? value)
                        {
                            if (value != null)
                            {
                                _template.Ruler.VeriticalRulerWidth = (int)value;
                            }
                        },
                    VerticalRulerWidthKey) { MaxValue = 1000.0 };

            yield return
                new FontPropertyItem(
                    this.LocalizationRegistry,
                    () => ModelHelper.ToFontModel(_template.Ruler.Font),
                    value => _template.Ruler.Font = ModelHelper.ToFontTemplate(value));

            yield return
                new ColorPropertyItem(
                    this.LocalizationRegistry,
                    () => new ColorModel { Color = ColorHelper.ToMediaColor(_template.Ruler.LineColor) },
                    value => _template.Ruler.LineColor = ColorHelper.ToDrawingColor(value.Color),
                    "ChartPropertiesConstants_Common_LineColor");

            yield return
                new ColorPropertyItem(
                    this.LocalizationRegistry,
                    () => new ColorModel { Color = ColorHelper.ToMediaColor(_template.Ruler.BackgroundColor) },
                    value => _template.Ruler.BackgroundColor = ColorHelper.ToDrawingColor(value.Color),
                    BackgroundColorKey);

            // The Ruler group title is yielded after the four ruler items, not before them; the
            // balloon and alert lists place titles the same way, so new ruler items belong above
            // this line.
            yield return new GroupTitlePropertyItem(LocalizationRegistry, "ChartTemplateProperty_Ruler");

            // The alignment is boxed to Enum for the generic item, and the setter unboxes it
            // again, so the value must be a LabelAlignment, such as the ones GetModels supplies.
            yield return
                new EnumPropertyItem(
                    this.LocalizationRegistry,
                    () => (Enum)_template.Surface.LabelAlignment,
                    value => _template.Surface.LabelAlignment = (LabelAlignment)value,
                    "ChartPropertiesConstants_ChartObjects_LabelAlignment",
                    this.GetModels<LabelAlignment>());

            // Limited to 0..100; a null edit is ignored and any fraction is truncated by the cast.
            yield return
                new NumericPropertyItem(
                    LocalizationRegistry,
                    () => _template.Surface.LabelShadowTransparency,
                    delegate(double? value)
                        {
                            if (value != null)
                            {
                                _template.Surface.LabelShadowTransparency = (int)value;
                            }
                        },
                    "LabelShadowTransparency") { MinValue = 0, MaxValue = 100 };

            // The inherited helper builds the grid-line items from these caption keys, and each
            // one is passed on in the order the helper returns.
            foreach (var item in this.BuildLineItems(_template.GridLines, "GridLinesStyle", "GridLinesColor", "ChartPropertiesConstants_Common_LineWidth"))
            {
                yield return item;
            }

            yield return
                new ColorPropertyItem(
                    this.LocalizationRegistry,
                    () => new ColorModel { Color = ColorHelper.ToMediaColor(_template.Surface.SplitterColor) },
                    value => _template.Surface.SplitterColor = ColorHelper.ToDrawingColor(value.Color),
                    SplitterColorKey);

            yield return
                new ColorPropertyItem(
                    this.LocalizationRegistry,
                    () => new ColorModel { Color = ColorHelper.ToMediaColor(_template.Surface.DomainsBackgroundColor) },
                    value => _template.Surface.DomainsBackgroundColor = ColorHelper.ToDrawingColor(value.Color),
                    DomainsBackgroundColorKey);

            // The surface background reuses the inherited BackgroundColorKey, the same caption as
            // the ruler background above.
            yield return
                new ColorPropertyItem(
                    this.LocalizationRegistry,
                    () => new ColorModel { Color = ColorHelper.ToMediaColor(_template.Surface.BackgroundColor) },
                    value => _template.Surface.BackgroundColor = ColorHelper.ToDrawingColor(value.Color),
                    BackgroundColorKey);

            yield return
                new ColorPropertyItem(
                    this.LocalizationRegistry,
                    () => new ColorModel { Color = ColorHelper.ToMediaColor(_template.Surface.SpreadColor) },
                    value => _template.Surface.SpreadColor = ColorHelper.ToDrawingColor(value.Color),
                    SpreadColorKey);

            // Unlike the other numeric setters, this one has no null guard; the 0..100 range keeps
            // the value inside a byte's 0..255.
            yield return
                new NumericPropertyItem(
                    LocalizationRegistry,
                    () => _template.Surface.SpreadTransparency,
                    value => _template.Surface.SpreadTransparency = Convert.ToByte(value),
                    SpreadOpacityKey) { MinValue = 0, MaxValue = 100 };
        }

        #endregion
    }
}
