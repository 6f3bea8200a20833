/*
 * Builds the labels section of chart properties. LabelsGroupPropertyBuilder yields one subgroup
 * builder for each label template in LabelsTemplates, and each subgroup builder lazily yields
 * property items bound to that template. Every item reads through a getter lambda and writes
 * through a setter lambda into the template itself, so edits change the templates handed in. All
 * these subgroups share the labels group key through LabelPropertyBuilderBase. The current rate
 * subgroup also consults IChartTypeService to decide whether a next-bar timer toggle appears ahead
 * of the items it inherits from BalloonExPropertyBuilder.
 */
using System.Collections.Generic;
using GALVENO.UI.Helpers;
using GALVENO.UI.ViewModels.Properties;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.PropertyBuilders;
using SolnoTix.UI.ViewModels.Properties.Adapters.PropertyBuilders;
using SolnoTix.UI.ViewModels.Properties.Helpers;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Services.Enums;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.Trading
{
    /// <summary>
    /// Fixes the group key for every label subgroup, so derived classes supply only the subgroup
    /// key and the items.
    /// </summary>
    public abstract class LabelPropertyBuilderBase : SubGroupPropertyBuilderBase
    {
        internal const string TradingGroupKey = "ChartPropertiesConstants_ChartObjects_Labels";

        protected override string GroupKey { get { return TradingGroupKey; } }

        protected LabelPropertyBuilderBase(ILocalizationRegistry localizationRegistry)
            : base(localizationRegistry)
        {
        }
    }

    /// <summary>
    /// Items for an order balloon: an optional line style, then font, line width, line color,
    /// border color and label color, in that order.
    /// </summary>
    public class BalloonPropertyBuilder : LabelPropertyBuilderBase
    {
        private readonly BalloonTemplate _template;
        /// <summary>
        /// Defaults to false in the constructor. The calls in LabelsGroupPropertyBuilder leave it
        /// at that default.
        /// </summary>
        private readonly bool _showLineStyle;

        protected override string SubgroupKey { get; }

        public BalloonPropertyBuilder(ILocalizationRegistry localizationRegistry, BalloonTemplate template, string subgroupKey, bool showLineStyle = false)
            : base(localizationRegistry)
        {
            _template = template;
            SubgroupKey = subgroupKey;
            _showLineStyle = showLineStyle;
        }

        /// <summary>
        /// An iterator, so the flag is read and items are created only when the sequence is
        /// enumerated, and again on every enumeration.
        /// </summary>
        protected override IEnumerable<ItemBase> BuildItems()
        {
            if (_showLineStyle)
            {
                yield return new LineTypePropertyItem(LocalizationRegistry,
                    () => _template.Line.Style,
                    value =>
                    {
                        // Null means no style was chosen, so the existing style is kept.
                        if (value.HasValue)
                            _template.Line.Style = value.Value;
                    },
                    "ChartTemplateProperty_LineStyle");
            }

            // The font is converted to a model for display and converted back on set, and the
            // result is assigned to the template's Font property.
            yield return new FontPropertyItem(LocalizationRegistry,
                () => _template.Font.ToFontModel(),
                value => _template.Font = value.ToFontTemplate(),
                "ChartPropertiesConstants_Common_Font");
            // Width is written into the template's Line object. Null leaves it unchanged, and any
            // other value is cast to int, losing any fraction. MinValue and MaxValue give the item
            // a range of 1 to 10.
            yield return new NumericPropertyItem(LocalizationRegistry,
                () => _template.Line.Width,
                value =>
                {
                    if (value.HasValue)
                        _template.Line.Width = (int)value.Value;
                },
                "ChartPropertiesConstants_Common_LineWidth")
            { MinValue = 1, MaxValue = 10 };
            yield return new ColorPropertyItem(LocalizationRegistry,
                () => new ColorModel { Color = _template.Line.Color.ToMediaColor() },
                value => _template.Line.Color = value.Color.ToDrawingColor(),
                "ChartPropertiesConstants_Common_LineColor");
            // Border and label colors are separate template properties, each converted to and from
            // the ColorModel color on read and on write.
            yield return new ColorPropertyItem(LocalizationRegistry,
                () => new ColorModel { Color = _template.BorderColor.ToMediaColor() },
                value => _template.BorderColor = value.Color.ToDrawingColor(),
                BorderColorKey);
            yield return new ColorPropertyItem(LocalizationRegistry,
                () => new ColorModel { Color = _template.LabelColor.ToMediaColor() },
                value => _template.LabelColor = value.Color.ToDrawingColor(),
                "ChartPropertiesConstants_Trading_LabelColor");
        }
    }

    /// <summary>
    /// Same items as BalloonPropertyBuilder without the line style option. Used for the price alert
    /// template.
    /// </summary>
    public class PriceAlertPropertyBuilder : LabelPropertyBuilderBase
    {
        private readonly BalloonTemplate _template;
        protected override string SubgroupKey { get; }

        public PriceAlertPropertyBuilder(ILocalizationRegistry localizationRegistry, BalloonTemplate template, string subgroupKey)
            : base(localizationRegistry)
        {
            _template = template;
            SubgroupKey = subgroupKey;
        }

        protected override IEnumerable<ItemBase> BuildItems()
        {
            yield return new FontPropertyItem(LocalizationRegistry,
                () => _template.Font.ToFontModel(),
                value => _template.Font = value.ToFontTemplate(),
                "ChartPropertiesConstants_Common_Font");
            yield return new NumericPropertyItem(LocalizationRegistry,
                () => _template.Line.Width,
                value =>
                {
                    if (value.HasValue)
                        _template.Line.Width = (int)value.Value;
                },
                "ChartPropertiesConstants_Common_LineWidth")
            { MinValue = 1, MaxValue = 10 };
            yield return new ColorPropertyItem(LocalizationRegistry,
                () => new ColorModel { Color = _template.Line.Color.ToMediaColor() },
                value => _template.Line.Color = value.Color.ToDrawingColor(),
                "ChartPropertiesConstants_Common_LineColor");
            yield return new ColorPropertyItem(LocalizationRegistry,
                () => new ColorModel { Color = _template.BorderColor.ToMediaColor() },
                value => _template.BorderColor = value.Color.ToDrawingColor(),
                BorderColorKey);
            yield return new ColorPropertyItem(LocalizationRegistry,
                () => new ColorModel { Color = _template.LabelColor.ToMediaColor() },
                value => _template.LabelColor = value.Color.ToDrawingColor(),
                "ChartPropertiesConstants_Trading_LabelColor");
        }
    }

    /// <summary>
    /// Adds a next-bar timer toggle to the current rate balloon's items. The constructor passes the
    /// CurrentRateBalloonTemplate to the base as well, and keeps a typed reference to reach the
    /// timer property.
    /// </summary>
    public class CurrentRatePropertyBuilder : BalloonExPropertyBuilder
    {
        internal const string NextBarVisibilityKey = "NextBarTimerVisiblity_Key";
        private readonly CurrentRateBalloonTemplate _template;
        /// <summary>
        /// May be null. BuildItems treats null the same as a chart showing price bars.
        /// </summary>
        private readonly IChartTypeService _chartTypeService;

        public CurrentRatePropertyBuilder(ILocalizationRegistry localizationRegistry, IChartTypeService chartTypeService, CurrentRateBalloonTemplate template,
            string subgroupKey)
            : base(localizationRegistry, template, subgroupKey)
        {
            _template = template;
            _chartTypeService = chartTypeService;
        }

        protected override IEnumerable<ItemBase> BuildItems()
        {
            // Checked at enumeration time, so the toggle follows the bar type at that moment, not
            // at construction. With a service whose BarType is anything other than PriceBar, the
            // toggle is left out and only base items are yielded.
            if (_chartTypeService == null || _chartTypeService.BarType == BarType.PriceBar)
            {
                // GetValueOrDefault turns a null from the item into false, which hides the timer.
                yield return new ShowHidePropertyItem(LocalizationRegistry,
                    () => _template.NextBarTimerVisiblity,
                    value => _template.NextBarTimerVisiblity = value.GetValueOrDefault(),
                    NextBarVisibilityKey);
            }

            // Base items follow the toggle, so the toggle stays first whenever it is present.
            foreach (var builderItem in base.BuildItems())
            {
                yield return builderItem;
            }
        }
    }

    /// <summary>
    /// Position label items, with separate loss and profit colors for the border and for the label.
    /// The subgroup key is fixed here instead of being passed in.
    /// </summary>
    public class PositionPropertyBuilder : LabelPropertyBuilderBase
    {
        private readonly PositionTemplate _template;

        protected override string SubgroupKey { get { return "ChartPropertiesConstants_Trading_Position"; } }

        public PositionPropertyBuilder(ILocalizationRegistry localizationRegistry, PositionTemplate template)
            : base(localizationRegistry)
        {
            _template = template;
        }

        protected override IEnumerable<ItemBase> BuildItems()
        {
            yield return new FontPropertyItem(LocalizationRegistry,
                () => _template.Font.ToFontModel(),
                value => _template.Font = value.ToFontTemplate(),
                "ChartPropertiesConstants_Common_Font");
            yield return new NumericPropertyItem(LocalizationRegistry,
                () => _template.Line.Width,
                value =>
                {
                    if (value.HasValue)
                        _template.Line.Width = (int)value.Value;
                },
                "ChartPropertiesConstants_Common_LineWidth")
            { MinValue = 1, MaxValue = 10 };
            yield return new ColorPropertyItem(LocalizationRegistry,
                () => new ColorModel { Color = _template.Line.Color.ToMediaColor() },
                value => _template.Line.Color = value.Color.ToDrawingColor(),
                "ChartPropertiesConstants_Common_LineColor");
            // Loss colors come before profit colors, and each pair is border then label.
            yield return new ColorPropertyItem(LocalizationRegistry,
                () => new ColorModel { Color = _template.LossBorderColor.ToMediaColor() },
                value => _template.LossBorderColor = value.Color.ToDrawingColor(),
                "ChartPropertiesConstants_Trading_Position_LossBorderColor");
            yield return new ColorPropertyItem(LocalizationRegistry,
                () => new ColorModel { Color = _template.LossLabelColor.ToMediaColor() },
                value => _template.LossLabelColor = value.Color.ToDrawingColor(),
                "ChartPropertiesConstants_Trading_Position_LossLabelColor");
            yield return new ColorPropertyItem(LocalizationRegistry,
                () => new ColorModel { Color = _template.ProfitBorderColor.ToMediaColor() },
                value => _template.ProfitBorderColor = value.Color.ToDrawingColor(),
                "ChartPropertiesConstants_Trading_Position_ProfitBorderColor");
            yield return new ColorPropertyItem(LocalizationRegistry,
                () => new ColorModel { Color = _template.ProfitLabelColor.ToMediaColor() },
                value => _template.ProfitLabelColor = value.Color.ToDrawingColor(),
                "ChartPropertiesConstants_Trading_Position_ProfitLabelColor");
        }
    }

    /// <summary>
    /// Top-level labels group. It passes the chart type service only to the current rate subgroup.
    /// </summary>
    public class LabelsGroupPropertyBuilder : GroupPropertyBuilderBase
    {
        private readonly LabelsTemplates _templates;
        private readonly IChartTypeService _chartTypeService;
 
        public LabelsGroupPropertyBuilder(LabelsTemplates templates, IChartTypeService chartTypeService)
        {
            _templates = templates;
            _chartTypeService = chartTypeService;
        }

        /// <summary>
        /// An iterator that creates new subgroup builders on each enumeration, in this order: price
        /// alert, four order balloons, position, current rate, then the high and low lines through
        /// BalloonExPropertyBuilder.
        /// </summary>
        protected override IEnumerable<SubGroupPropertyBuilderBase> GetBuilders(ILocalizationRegistry localizationRegistry)
        {
            yield return new PriceAlertPropertyBuilder(localizationRegistry, _templates.PriceAlert, "ChartPropertiesConstants_Trading_PriceAlert");
            // No showLineStyle argument is given, so these four order balloons omit the line style
            // item.
            yield return new BalloonPropertyBuilder(localizationRegistry, _templates.IndicatorOrder, "ChartPropertiesConstants_Trading_IndicatorOrder");
            yield return new BalloonPropertyBuilder(localizationRegistry, _templates.StopOrder, "ChartPropertiesConstants_Trading_StopOrder");
            yield return new BalloonPropertyBuilder(localizationRegistry, _templates.LimitOrder, "ChartPropertiesConstants_Trading_LimitOrder");
            yield return new BalloonPropertyBuilder(localizationRegistry, _templates.AttachedOrder, "ChartPropertiesConstants_Trading_AttachedOrder");
            yield return new PositionPropertyBuilder(localizationRegistry, _templates.PositionTemplate);
            yield return new CurrentRatePropertyBuilder(localizationRegistry, _chartTypeService, _templates.CurrentRate, "ChartTemplateProperty_Labels_CurrentRate");
            yield return new BalloonExPropertyBuilder(localizationRegistry, _templates.HighLine, "ChartTemplateProperty_Domain_HighLine");
            yield return new BalloonExPropertyBuilder(localizationRegistry, _templates.LowLine, "ChartTemplateProperty_Domain_LowLine");
        }
    }
}
