/*
 * Lists one property builder for each drawing tool in the chart-object templates, pairing each
 * template with the builder class for its settings and, for most, a localization key that names
 * its subgroup. Some builder classes serve several tools: ChartShapePropertyBuilder handles the
 * triangle, parallelogram and ellipse, ComplexGannObjectPropertyBuilder handles the Gann fan and
 * grid, and DeviationChannelPropertyBuilder handles two channels, each with its own extra key.
 * GetBuilders is an iterator, so _templates is first touched when the sequence is enumerated, not
 * in the constructor.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartObjects
{
    using System.Collections.Generic;

    using IxneDor.Interfaces.Localization;

    using SolnoTix.Charts.Templates.Implementation;
    using SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.PropertyBuilders;
    using SolnoTix.UI.ViewModels.Properties.Adapters.PropertyBuilders;

    public class ChartObjectsGroupPropertyBuilder : GroupPropertyBuilderBase
    {
        /// <summary>
        /// Root of all drawing-tool templates; each yield below reads one sub-template from it.
        /// </summary>
        private readonly ChartObjectTemplates _templates;

        /// <summary>
        /// Takes no localization registry; GetBuilders receives one on each call and hands it to
        /// every builder.
        /// </summary>
        public ChartObjectsGroupPropertyBuilder(ChartObjectTemplates templates)
        {
            _templates = templates;
        }
 
        /// <summary>
        /// The builders reach the base class in yield order. Adding a drawing tool means adding one
        /// more yield with its template and key.
        /// </summary>
        protected override IEnumerable<SubGroupPropertyBuilderBase> GetBuilders(ILocalizationRegistry localizationRegistry)
        {
            // The symbol, comment and Gann line builders get no subgroup key from here.
            yield return
                new SymbolPropertyBuilder(
                    localizationRegistry,
                    _templates.Symbol);

            // Free-hand drawing needs only line style, width and colour, so the plain chart-line
            // builder is enough.
            yield return
                new ChartLinePropertyBuilder(
                    localizationRegistry,
                    _templates.ChartLines.FreeHand,
                    "InstrumentChart_DrawingTools_FreeHand");

            yield return
                new CommentPropertyBuilder(
                    localizationRegistry,
                    _templates.Comment);

            yield return
                new HorizontalLinePropertyBuilder(
                    localizationRegistry,
                    _templates.ChartLines.HorizontalLine,
                    "ChartPropertiesConstants_ChartObjects_HorizontalLine");

            // The vertical line gets the balloon-aware builder, while the horizontal line above
            // has a builder class of its own.
            yield return
                new ChartLineWithBalloonTemplatePropertyBuilder(
                    localizationRegistry,
                    _templates.ChartLines.VerticalLine,
                    "ChartPropertiesConstants_ChartObjects_VerticalLine");

            yield return
                new TrendLinePropertyBuilder(
                    localizationRegistry,
                    _templates.ChartLines.TrendLine,
                    "ChartPropertiesConstants_ChartObjects_TrendLine");

            yield return
                new TrendLineByAnglePropertyBuilder(
                    localizationRegistry,
                    _templates.ChartLines.TrendLineByAngle,
                    "ChartPropertiesConstants_ChartObjects_TrendLineByAngle");

            // One shape builder class serves three templates; only the template and the key
            // differ.
            yield return
                new ChartShapePropertyBuilder(
                    localizationRegistry,
                    _templates.LabeledChartShapes.TriangleTemplate,
                    "ChartPropertiesConstants_ChartObjects_Triangle");

            yield return
                new ChartShapePropertyBuilder(
                    localizationRegistry,
                    _templates.LabeledChartShapes.ParallelogramTemplate,
                    "ChartPropertiesConstants_ChartObjects_Parallelogram");

            yield return
                new ChartShapePropertyBuilder(
                    localizationRegistry,
                    _templates.LabeledChartShapes.EllipseTemplate,
                    "ChartPropertiesConstants_ChartObjects_Ellipse");

            yield return
                new GannLinePropertyBuilder(
                    localizationRegistry,
                    _templates.GannObjects.GannLine);

            yield return
                new ComplexGannObjectPropertyBuilder(
                    localizationRegistry,
                    _templates.GannObjects.GannFan,
                    "ChartPropertiesConstants_ChartObjects_GannFan");

            yield return
                new ComplexGannObjectPropertyBuilder(
                    localizationRegistry,
                    _templates.GannObjects.GannGrid,
                    "ChartPropertiesConstants_ChartObjects_GannGrid");

            // The same Fibonacci builder class is used again below for the expansion, with a
            // different template and key.
            yield return
                new FibonacciHorizontalLinearObjectPropertyBuilder(
                    localizationRegistry,
                    _templates.FibonacciObjects.FibonacciRetracement,
                    "ChartPropertiesConstants_ChartObjects_FibonacciRetracement");

            yield return
                new FibonacciFanPropertyBuilder(
                    localizationRegistry,
                    _templates.FibonacciObjects.FibonacciFan,
                    "ChartPropertiesConstants_ChartObjects_FibonacciFan");

            yield return
                new FibonacciTimeExtensionPropertyBuilder(
                    localizationRegistry,
                    _templates.FibonacciObjects.FibonacciTimeExtension,
                    "ChartPropertiesConstants_ChartObjects_FibonacciTimeExtension");

            yield return
                new FibonacciArcPropertyBuilder(
                    localizationRegistry,
                    _templates.FibonacciObjects.FibonacciArc,
                    "ChartPropertiesConstants_ChartObjects_FibonacciArc");

            yield return
                new FibonacciChannelPropertyBuilder(
                    localizationRegistry,
                    _templates.FibonacciObjects.FibonacciChannel,
                    "ChartPropertiesConstants_ChartObjects_FibonacciChannel");

            yield return
                new FibonacciHorizontalLinearObjectPropertyBuilder(
                    localizationRegistry,
                    _templates.FibonacciObjects.FibonacciExpansion,
                    "ChartPropertiesConstants_ChartObjects_FibonacciExpansion");

            // The regression line adds only a line-source choice to the plain line items.
            yield return
                new ChannelObjectPropertyBuilder(
                    localizationRegistry,
                    _templates.ChannelObjects.RegressionLine,
                    "ChartPropertiesConstants_ChartObjects_RegressionLine");

            // The last key tells apart the two channels that share this builder: Deviation here,
            // StandardError in the next yield.
            yield return
                new DeviationChannelPropertyBuilder(
                    localizationRegistry,
                    _templates.ChannelObjects.StandardDeviationChannel,
                    "ChartPropertiesConstants_ChartObjects_StandardDeviationChannel",
                    "ChartPropertiesConstants_ChartObjects_Channels_Deviation");

            yield return
                new DeviationChannelPropertyBuilder(
                    localizationRegistry,
                    _templates.ChannelObjects.StandardErrorChannel,
                    "ChartPropertiesConstants_ChartObjects_StandardErrorChannel",
                    "ChartPropertiesConstants_ChartObjects_Channels_StandardError");

            yield return
                new ExtendingChannelPropertyBuilder(
                    localizationRegistry,
                    _templates.ChannelObjects.RaffRegressionChannel,
                    "ChartPropertiesConstants_ChartObjects_RaffRegressionChannel");

            yield return
                new ExtendibleLinePropertyBuilder(
                    localizationRegistry,
                    _templates.ChannelObjects.EquidistantChannel,
                    "ChartPropertiesConstants_ChartObjects_EquidistantChannel");

            // The final key is passed through AndrewsPitchforkPropertyBuilder to its base as
            // levelLinesKey.
            yield return
                new AndrewsPitchforkPropertyBuilder(
                    localizationRegistry,
                    _templates.ChannelObjects.AndrewsPitchfork,
                    "ChartPropertiesConstants_ChartObjects_AndrewsPitchfork",
                    "ChartPropertiesConstants_ChartObjects_TineMultiples");
        }
    }
}
