/*
 * Builds the chart-type section of a chart properties panel. ChartTypesGroupPropertyBuilder yields
 * one subgroup builder for each template in BarTypesTemplates, and each subgroup builder turns its
 * template into editable property items. Every item pairs a getter lambda that reads the current
 * template value with a setter lambda that writes the edited value back into that same template
 * object, so edits change the templates handed in. ExtendedBarPropertyBuilder reuses the basic bar
 * items and appends border color items for templates that have them.
 */
using System.Collections.Generic;
using GALVENO.UI.Helpers;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.Templates.Implementation.Bars;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.PropertyBuilders;
using SolnoTix.UI.ViewModels.Properties.Adapters.PropertyBuilders;
using SolnoTix.UI.ViewModels.Properties.Helpers;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties;
using System.Linq;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartTypes
{
    /// <summary>
    /// Subgroup builder under the bars group key. The subgroup key comes from the constructor, so
    /// one class serves several bar templates, each shown as its own subgroup.
    /// </summary>
    public class ChartTypeSubGroupPropertyBuilder : SubGroupPropertyBuilderBase
    {
        internal const string BarsGroupKey = "ChartTemplateProperty_Bars";
        internal const string DownColorKey = "ChartTemplateProperty_Bars_DownColor";
        internal const string UpColorKey = "ChartTemplateProperty_Bars_UpColor";
        /// <summary>
        /// The item lambdas capture this field, so every item built here reads and writes the
        /// template given at construction for as long as the item lives.
        /// </summary>
        private readonly BarTemplate _template;

        protected override string GroupKey { get { return BarsGroupKey; } }
        protected override string SubgroupKey { get; }

        public ChartTypeSubGroupPropertyBuilder(ILocalizationRegistry localizationRegistry, BarTemplate template, string subGroupKey)
            : base(localizationRegistry)
        {
            _template = template;
            SubgroupKey = subGroupKey;
        }

        /// <summary>
        /// Returns a new array on each call, so repeated calls give new items bound to the same
        /// template, in the order line width, down color, up color. Color getters wrap the
        /// converted template color in a new ColorModel, and setters convert the model's color back
        /// before assigning it.
        /// </summary>
        protected override IEnumerable<ItemBase> BuildItems()
        {
            return new ItemBase[]
                {
                    new NumericPropertyItem(LocalizationRegistry,
                        () => _template.LineWidth, 
                        value =>
                            {
                                // A cleared numeric field arrives as null and leaves the width
                                // unchanged. Any other value is cast to int, which drops any
                                // fraction. MinValue and MaxValue give the item a range of 1 to
                                // 10.
                                if (value.HasValue)
                                    _template.LineWidth = (int)value.Value;
                            },
                        "ChartPropertiesConstants_Common_LineWidth"){ MinValue = 1, MaxValue = 10},
                    new ColorPropertyItem(LocalizationRegistry,
                        () => new ColorModel { Color = _template.DownColor.ToMediaColor()},
                        value => _template.DownColor = value.Color.ToDrawingColor(),
                        DownColorKey),
                    new ColorPropertyItem(LocalizationRegistry,
                        () => new ColorModel {Color = _template.UpColor.ToMediaColor()},
                        value => _template.UpColor = value.Color.ToDrawingColor(),
                        UpColorKey)
                };
        }
    }

    /// <summary>
    /// Variant for templates that also have border colors. The ExtendedBarTemplate is passed to the
    /// base constructor as a BarTemplate, and this class keeps its own typed reference so it can
    /// reach the border properties.
    /// </summary>
    public class ExtendedBarPropertyBuilder : ChartTypeSubGroupPropertyBuilder
    {
        internal const string DownBorderColorKey = "ChartTemplateProperty_Bars_DownBorderColor";
        internal const string UpBorderColorKey = "ChartTemplateProperty_Bars_UpBorderColor";
        /// <summary>
        /// Same object as the base class's template, held with the derived type.
        /// </summary>
        private readonly ExtendedBarTemplate _template;

        public ExtendedBarPropertyBuilder(ILocalizationRegistry localizationRegistry, ExtendedBarTemplate template, string subGroupKey)
            : base(localizationRegistry, template, subGroupKey)
        {
            _template = template;
        }

        protected override IEnumerable<ItemBase> BuildItems()
        {
            var items = new ItemBase[]
                {
                    new ColorPropertyItem(LocalizationRegistry,
                        () => new ColorModel {Color = _template.DownBorderColor.ToMediaColor()},
                        value =>  _template.DownBorderColor = value.Color.ToDrawingColor(),
                        DownBorderColorKey),
                    new ColorPropertyItem(LocalizationRegistry,
                        () => new ColorModel {Color = _template.UpBorderColor.ToMediaColor()},
                        value =>_template.UpBorderColor = value.Color.ToDrawingColor(),
                        UpBorderColorKey),
                };
            // Base items come first, so the result is line width, down color, up color, down
            // border color, up border color.
            return base.BuildItems().Concat(items);
        }
    }

    /// <summary>
    /// Top-level group that supplies one subgroup builder for each chart type template.
    /// </summary>
    public class ChartTypesGroupPropertyBuilder : GroupPropertyBuilderBase
    {
        /// <summary>
        /// Subgroup keys handed to the subgroup builders in GetBuilders, one per chart type
        /// template.
        /// </summary>
        internal const string JapaneseCandlestickFilledKey = "ChartTemplateProperty_Bars_JapaneseCandlestickFilled";
        internal const string JapaneseCandlestickHollowKey = "ChartTemplateProperty_Bars_JapaneseCandlestickHollow";
        internal const string HeikinAshiCandlestickKey = "ChartTemplateProperty_Bars_HeikinAshiCandlestick";
        internal const string OhlcBarKey = "ChartTemplateProperty_Bars_OhlcBar";
        internal const string BarKey = "ChartTemplateProperty_Bars_Bar";
        internal const string LineKey = "ChartTemplateProperty_Bars_Line";
        internal const string RenkoKey = "ChartType_Renko";
        internal const string PointFigureKey = "ChartType_PointFigures";
        private readonly BarTypesTemplates _templates;

        public ChartTypesGroupPropertyBuilder(BarTypesTemplates templates)
        {
            _templates = templates;
        }

        /// <summary>
        /// An iterator, so builders are created only when the result is enumerated, and new ones on
        /// each enumeration. Filled candlestick and Heikin-Ashi get the extended builder with
        /// border colors. Hollow candlestick, OHLC bar, bar and line get the basic one. Line dot,
        /// point and figure, and Renko use their own builders, and line dot is constructed without
        /// a subgroup key argument.
        /// </summary>
        protected override IEnumerable<SubGroupPropertyBuilderBase> GetBuilders(ILocalizationRegistry localizationRegistry)
        {
            yield return new ExtendedBarPropertyBuilder(localizationRegistry, _templates.JapaneseCandlestickFilled, JapaneseCandlestickFilledKey);
            yield return new ChartTypeSubGroupPropertyBuilder(localizationRegistry, _templates.JapaneseCandlestickHollow, JapaneseCandlestickHollowKey);
            yield return new ExtendedBarPropertyBuilder(localizationRegistry, _templates.HeikinAshiCandlestick, HeikinAshiCandlestickKey);
            yield return new ChartTypeSubGroupPropertyBuilder(localizationRegistry, _templates.OhlcBar, OhlcBarKey);
            yield return new ChartTypeSubGroupPropertyBuilder(localizationRegistry, _templates.Bar, BarKey);
            yield return new ChartTypeSubGroupPropertyBuilder(localizationRegistry, _templates.Line, LineKey);
            yield return new LineDotGroupPropertyBuilder(localizationRegistry, _templates.LineDot);
            yield return new PointFigurePropertyBuilder(localizationRegistry, _templates.PointFigure, PointFigureKey);
            yield return new RenkoBarPropertyBuilder(localizationRegistry, _templates.Renko, RenkoKey);
        }
    }
}
