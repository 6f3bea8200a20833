/*
 * Produces the property editor items for a balloon template: an optional line style, font, line
 * width and three colours. Each item reads from and writes straight to the shared template through
 * getter and setter lambdas, so edits change the template as soon as a setter runs. Items are
 * yielded lazily in a fixed order, and the subgroup key given at construction is reported through
 * SubgroupKey.
 */
using System;
using System.Collections.Generic;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.UI.ViewModels.Properties.Helpers;
using SolnoTix.Controls.Helpers;
using GALVENO.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.Trading
{
    public class BaloonPropertyBuilder : LabelPropertyBuilderBase
    {
        #region Fields

        private readonly bool _showLineStyle;
        private readonly BalloonTemplate _template;
        private readonly string _subGroupKey;

        #endregion

        #region Constructor

        public BaloonPropertyBuilder(ILocalizationRegistry localizationRegistry, BalloonTemplate template, string subGroupKey, bool showLineStyle = false) : base(localizationRegistry)
        {
            // A null template is rejected here, since every item's lambdas dereference it later.
            if (template == null) throw new ArgumentNullException("template");
            
            _template = template;
            _subGroupKey = subGroupKey;
            _showLineStyle = showLineStyle;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The key is returned as given, so a null subGroupKey passes through unchanged.
        /// </summary>
        protected override string SubgroupKey
        {
            get { return _subGroupKey; }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Order is line style (only when enabled), font, line width, line colour, border colour,
        /// label colour: five items normally, six with the line style.
        /// </summary>
        protected override IEnumerable<ItemBase> BuildItems()
        {
            if (_showLineStyle)
            {
                // A null style from the editor is ignored and the template keeps its current
                // style.
                yield return new LineTypePropertyItem(
                LocalizationRegistry,
                () => this._template.Line.Style,
                value => { if (value.HasValue) this._template.Line.Style = value.Value; },
                "ChartTemplateProperty_LineStyle");
            }

            // Font values are converted between the template's font representation and the
            // editor's font model on every read and write.
            yield return new FontPropertyItem(
                LocalizationRegistry,
                () => _template.Font.ToFontModel(),
                value => _template.Font = value.ToFontTemplate(),
                "ChartPropertiesConstants_Common_Font", null );

            // A null width is ignored; other values are truncated by the int cast, so 2.7 is
            // stored as 2.
            var px = new NumericPropertyItem(
                LocalizationRegistry,
                () => _template.Line.Width,
                value => { if (value.HasValue) _template.Line.Width = (int)value.Value; },
                "ChartPropertiesConstants_Common_LineWidth");

            // The editor limits the width to the range 1 to 10.
            px.MinValue = 1;
            px.MaxValue = 10;

            yield return px;

            // Colours are converted between the drawing colour stored in the template and the
            // media colour used by the editor, both ways on each access.
            yield return new ColorPropertyItem(
                LocalizationRegistry,
                () => new ColorModel{ Color = _template.Line.Color.ToMediaColor() },
                value => _template.Line.Color = value.Color.ToDrawingColor(),
                "ChartPropertiesConstants_Common_LineColor");

            yield return new ColorPropertyItem(
                LocalizationRegistry,
                () => new ColorModel { Color = _template.BorderColor.ToMediaColor() },
                value => _template.BorderColor = value.Color.ToDrawingColor(),
                "ChartPropertiesConstants_Common_BorderColor");

            yield return new ColorPropertyItem(
                LocalizationRegistry,
                () => new ColorModel{ Color = _template.LabelColor.ToMediaColor() },
                value => _template.LabelColor = value.Color.ToDrawingColor(),
                "ChartPropertiesConstants_Trading_LabelColor");
        }

        #endregion
    }
}
