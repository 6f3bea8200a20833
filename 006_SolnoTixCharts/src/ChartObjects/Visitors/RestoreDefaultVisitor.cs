/*
 * Resets chart objects' appearance by visiting each concrete object type and assigning null to its
 * nullable style properties. The public Visit methods set type-specific properties, then delegate
 * to private static helpers that follow the object hierarchy. For lines and channels, those
 * helpers chain from the more specific type to the more general one and end in VisitChartLine,
 * which also restores an alert when the object implements IAlertHolder. Only comments and
 * indicators use the injected services. Comments pass the transformation and template services to
 * SetFloating. Indicators rebuild their templates and, when their parameters changed, hand default
 * parameters to the indicators view model.
 */
using System;
using System.Linq;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Visitors
{
    /// <summary>
    /// A <see cref="IChartObjectVisitor"/> that resets a <see cref="IChartObject"/>'s properties to their default values.
    /// </summary>
    public class RestoreDefaultVisitor : ChartObjectVisitorBase
    {
        #region Member

        /// <summary>
        /// The two axis transformation services are only passed on to Comment.SetFloating when a
        /// comment is reset.
        /// </summary>
        private readonly IXTransformationService _xTransformationService;
        private readonly IYTransformationService _yTransformationService;
        /// <summary>
        /// Receives an indicator together with its default parameter values, but only when that
        /// indicator reports changed parameters.
        /// </summary>
        private readonly IIndicatorsViewModel _indicatorModel;
        /// <summary>
        /// Used only as the last argument of Comment.SetFloating.
        /// </summary>
        private readonly ITemplateService _templateService;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="xTransformationService">The <see cref="IXTransformationService"/>.</param>
        /// <param name="yTransformationService">The <see cref="IYTransformationService"/>.</param>
        /// <param name="indicatorModel">The <see cref="IIndicatorsViewModel"/>.</param>
        /// <param name="templateService">The <see cref="ITemplateService"/>.</param>
        /// <exception cref="ArgumentNullException">Argument was null.</exception>
        public RestoreDefaultVisitor(IXTransformationService xTransformationService, IYTransformationService yTransformationService, IIndicatorsViewModel indicatorModel, ITemplateService templateService)
        {
            // All four dependencies are checked up front, so a missing service fails at
            // construction and not on a later visit that dereferences it.
            if (xTransformationService == null)
                throw new ArgumentNullException("xTransformationService");

            if (yTransformationService == null)
                throw new ArgumentNullException("yTransformationService");

            if (indicatorModel == null)
                throw new ArgumentNullException("indicatorModel");

            if (templateService == null)
                throw new ArgumentNullException("templateService");

            _xTransformationService = xTransformationService;
            _yTransformationService = yTransformationService;
            _indicatorModel = indicatorModel;
            _templateService = templateService;
        }

        #endregion

        #region Public Methods

        /// <see cref="ChartObjectVisitorBase.VisitFreeHand"/>
        public override void VisitFreeHand(FreeHand curve)
        {
            curve.Width = null;
            curve.Style = null;
            curve.Color = null;
        }

        /// <see cref="ChartObjectVisitorBase.VisitSymbol"/>
        public override void VisitSymbol(Symbol symbol)
        {
            symbol.Color = null;
            symbol.Size = null;
        }

        /// <see cref="ChartObjectVisitorBase.VisitStopLimitOrderBalloon"/>
        public override void VisitStopLimitOrderBalloon(ConditionalOrderBalloon balloon)
        {
            // Stop-limit balloons share the order-balloon reset: label and border colour first,
            // then line colour, width and font through VisitTradeBalloon.
            VisitOrderBalloon(balloon);
        }

        /// <see cref="ChartObjectVisitorBase.VisitIndicatorOrderBalloon"/>
        public override void VisitIndicatorOrderBalloon(IndicatorOrderBalloon order)
        {
            // This method resets the line, border, font and label properties directly, without
            // going through the order-balloon helpers.
            order.LineColor = null;
            order.LineColor = null;
            order.LineWidth = null;
            order.BorderColor = null;
            order.Font = null;
            order.LabelColor = null;
        }

        /// <see cref="ChartObjectVisitorBase.VisitPriceAlert"/>
        public override void VisitPriceAlert(PriceAlertObject priceAlert)
        {
            priceAlert.LineColor = null;
            priceAlert.LabelColor = null;
            priceAlert.BorderColor = null;
            priceAlert.LineWidth = null;
            priceAlert.Font = null;
        }

        /// <see cref="ChartObjectVisitorBase.VisitAttachedOrderBalloon"/>
        public override void VisitAttachedOrderBalloon(AttachedOrderBalloon balloon)
        {
            VisitOrderBalloon(balloon);
        }

        /// <see cref="ChartObjectVisitorBase.VisitPositionBalloon"/>
        public override void VisitPositionBalloon(PositionBalloon balloon)
        {
            // Profit and loss colours are specific to position balloons; the shared line colour,
            // width and font are then cleared by VisitTradeBalloon.
            balloon.ProfitLabelColor = null;
            balloon.ProfitBorderColor = null;
            balloon.LossLabelColor = null;
            balloon.LossBorderColor = null;
            VisitTradeBalloon(balloon);
        }

        /// <see cref="ChartObjectVisitorBase.VisitAmalgamatePositionBalloon"/>
        public override void VisitAmalgamatePositionBalloon(AmalgamatePositionBalloon balloon)
        {
            // Clears the same three properties that VisitTradeBalloon clears, but assigns them
            // directly on this balloon type.
            balloon.LineColor = null;
            balloon.LineWidth = null;
            balloon.Font = null;
        }

        /// <see cref="ChartObjectVisitorBase.VisitHorizontalLine"/>
        public override void VisitHorizontalLine(HorizontalLine line)
        {
            // Clears colour, style and width, and restores the alert if the line holds one.
            VisitChartLine(line);
        }

        /// <see cref="ChartObjectVisitorBase.VisitVerticalLine"/>
        public override void VisitVerticalLine(VerticalLine line)
        {
            VisitChartLine(line);
        }

        /// <see cref="ChartObjectVisitorBase.VisitTriangle"/>
        public override void VisitTriangle(Triangle triangle)
        {
            // Shapes go through VisitChartShape, which clears border, brush and label properties
            // only; unlike lines, shapes have no alert reset path.
            VisitChartShape(triangle);
        }

        /// <see cref="ChartObjectVisitorBase.VisitParallelogram"/>
        public override void VisitParallelogram(Parallelogram parallelogram)
        {
            VisitChartShape(parallelogram);
        }

        /// <see cref="ChartObjectVisitorBase.VisitEllipse"/>
        public override void VisitEllipse(Ellipse ellipse)
        {
            VisitChartShape(ellipse);
        }

        /// <see cref="ChartObjectVisitorBase.VisitTrendLine"/>
        public override void VisitTrendLine(TrendLine trenLine)
        {
            // Label flags and label font are cleared first. VisitVectorChartLine then clears
            // LineExtending and, through VisitChartLine, colour, style, width and the alert.
            trenLine.IsAbsoluteChangeLabelVisible = null;
            trenLine.IsPercentChangeLabelVisible = null;
            trenLine.IsStartEndLabelVisible = null;
            trenLine.LabelFont = null;
            VisitVectorChartLine(trenLine);
        }

        /// <see cref="ChartObjectVisitorBase.VisitTrendLineByAngle"/>
        public override void VisitTrendLineByAngle(TrendLineByAngle line)
        {
            // After the angle label and extension are cleared, the full trend-line reset runs, so
            // a TrendLineByAngle ends up with every property an ordinary trend line loses as well.
            line.IsAngleLabelVisible = null;
            line.LineExtending = null;
            VisitTrendLine(line);
        }

        /// <see cref="ChartObjectVisitorBase.VisitRegressionLine"/>
        public override void VisitRegressionLine(RegressionLine line)
        {
            // The chain here clears LineSource, followed by the common chart-line properties and
            // the alert.
            VisitChannelObject(line);
        }

        /// <see cref="ChartObjectVisitorBase.VisitGannLine"/>
        public override void VisitGannLine(GannLine line)
        {
            // GannLine.Reset runs before the shared line properties are cleared; what it resets is
            // decided inside GannLine.
            line.Reset();
            VisitChartLine(line);
        }

        /// <see cref="ChartObjectVisitorBase.VisitGannFan"/>
        public override void VisitGannFan(GannFan fan)
        {
            // The minor-line colour, width and style are reset here, and VisitChartLine handles
            // the major line properties and the alert.
            fan.MinorLineColor = null;
            fan.MinorLineWidth = null;
            fan.MinorLineStyle = null;
            VisitChartLine(fan);    
        }

        /// <see cref="ChartObjectVisitorBase.VisitGannGrid"/>
        public override void VisitGannGrid(GannGrid grid)
        {
            // Same order as the Gann fan: minor-line properties first, then the shared chart-line
            // reset.
            grid.MinorLineColor = null;
            grid.MinorLineWidth = null;
            grid.MinorLineStyle = null;
            VisitChartLine(grid);
        }

        /// <see cref="ChartObjectVisitorBase.VisitFibonacciRetracement"/>
        public override void VisitFibonacciRetracement(FibonacciRetracement retracement)
        {
            // The shared multi-line reset runs first: label font, major line, every minor line,
            // then the alert. After that, the retracement's three extension settings are cleared.
            VisitMultiLineObject(retracement);
            retracement.LinesExtending = null;
            retracement.PercentsExtending = null;
            retracement.PricesExtending = null;
        }

        /// <see cref="ChartObjectVisitorBase.VisitFibonacciFan"/>
        public override void VisitFibonacciFan(FibonacciFan fan)
        {
            // After the common multi-line reset, the fan's line extension and label visibility
            // flags are cleared.
            VisitMultiLineObject(fan);
            fan.IsExtendLines = null;
            fan.IsLabelsVisible = null;
        }

        /// <see cref="ChartObjectVisitorBase.VisitFibonacciTimeExtension"/>
        public override void VisitFibonacciTimeExtension(FibonacciTimeExtension extension)
        {
            VisitMultiLineObject(extension);
            extension.IsLabelsVisible = null;
        }

        /// <see cref="ChartObjectVisitorBase.VisitFibonacciArc"/>
        public override void VisitFibonacciArc(FibonacciArc arc)
        {
            VisitMultiLineObject(arc);
            arc.IsLabelsVisible = null;
            arc.IsFull = null;
        }

        /// <see cref="ChartObjectVisitorBase.VisitFibonacciChannel"/>
        public override void VisitFibonacciChannel(FibonacciChannel channel)
        {
            VisitMultiLineObject(channel);
            channel.LinesExtending = null;
            channel.IsLabelsVisible = null;
        }

        /// <see cref="ChartObjectVisitorBase.VisitFibonacciExpansion"/>
        public override void VisitFibonacciExpansion(FibonacciExpansion expansion)
        {
            VisitMultiLineObject(expansion);
            expansion.LinesExtending = null;
            expansion.PercentsExtending = null;
            expansion.PricesExtending = null;
        }

        /// <see cref="ChartObjectVisitorBase.VisitStandardDeviationChannel"/>
        public override void VisitStandardDeviationChannel(StandardDeviationChannel channel)
        {
            // Deviation channels walk the longest helper chain: Deviation, then Extending, then
            // LineSource, then colour, style, width and the alert.
            VisitDeviationChannel(channel);
        }

        /// <see cref="ChartObjectVisitorBase.VisitStandardErrorChannel"/>
        public override void VisitStandardErrorChannel(StandardErrorChannel channel)
        {
            VisitDeviationChannel(channel);
        }

        /// <see cref="ChartObjectVisitorBase.VisitRaffRegressionChannel"/>
        public override void VisitRaffRegressionChannel(RaffRegressionChannel channel)
        {
            // The Raff channel enters the chain one step later than deviation channels, so it has
            // no Deviation to clear.
            VisitExtendingChannel(channel);
        }

        /// <see cref="ChartObjectVisitorBase.VisitEquidistantChannel"/>
        public override void VisitEquidistantChannel(EquidistantChannel channel)
        {
            // An equidistant channel is reset like a vector line: line extending, then the
            // chart-line properties and the alert.
            VisitVectorChartLine(channel);
        }

        /// <see cref="ChartObjectVisitorBase.VisitAndrewsPitchfork"/>
        public override void VisitAndrewsPitchfork(AndrewsPitchfork pitchfork)
        {
            VisitMultiLineObject(pitchfork);
            // The pitchfork uses the multi-line reset for its major and minor lines and its alert,
            // then clears its label visibility.
            pitchfork.LabelVisiblity = null;
        }

        /// <see cref="ChartObjectVisitorBase.VisitComment"/>
        public override void VisitComment(Comment comment)
        {
            // Comments are reset field by field: border, brush, font, transparency and alignment
            // are all cleared before the floating state is set.
            comment.BorderColor = null;
            comment.BorderStyle = null;
            comment.BorderWidth = null;
            comment.BrushColor = null;
            comment.Font = null;
            comment.Transparency = null;
            comment.Alignment = null;
            // SetFloating receives null plus both transformation services and the template
            // service; this is the only place in the class that uses those three fields.
            comment.SetFloating(null,  _xTransformationService, _yTransformationService, _templateService);
        }

        /// <see cref="ChartObjectVisitorBase.VisitIndicatorBalloon"/>
        public override void VisitIndicatorBalloon(IndicatorBalloonObject balloon)
        {
            // An indicator balloon has nothing reset on itself. If its parent is an
            // IndicatorObject, the whole parent indicator is reset; any other parent, or none,
            // leaves everything unchanged.
            var parent = balloon.Parent as IndicatorObject;
            if (parent != null)
            {
                VisitIndicatorObject(parent);
            }
        }

        /// <see cref="ChartObjectVisitorBase.VisitIndicatorObject"/>
        public override void VisitIndicatorObject(IndicatorObject indicatorObject)
        {
            // Both template arrays are rebuilt from the adapter's current outputs, keyed by
            // property name, and level lines, keyed by index, and replace the old arrays
            // wholesale. For example, an adapter with two outputs and one level line yields arrays
            // of length two and one.
            indicatorObject.OutputTemplates = indicatorObject.Adapter.Outputs.Select(output => indicatorObject.BuildOutputTemplate(output.PropertyName)).ToArray();
            indicatorObject.LevelLineTemplates = indicatorObject.Adapter.LevelLines.Select(levelLine => indicatorObject.BuildLevelLineTemplate(levelLine.Index)).ToArray();

            // Templates are rebuilt on every call. The view-model update is skipped when
            // HasChangedParameters is false.
            if (!indicatorObject.HasChangedParameters)
                return;

            // Maps each parameter's property name to its default value. ToDictionary throws if two
            // parameters share a property name.
            var parameters = indicatorObject.Adapter.Parameters.ToDictionary(e => e.PropertyName, e => e.DefaultValue);
            _indicatorModel.UpdateIndicator(indicatorObject, parameters);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Clears line extending, then continues with the chart-line reset. It is shared by trend
        /// lines and equidistant channels.
        /// </summary>
        private static void VisitVectorChartLine(VectorChartLine chartLine)
        {
            chartLine.LineExtending = null;
            VisitChartLine(chartLine);
        }

        /// <summary>
        /// Top of the channel chain: Deviation here, then Extending and LineSource in the helpers
        /// it calls.
        /// </summary>
        private static void VisitDeviationChannel(DeviationChannelBase channel)
        {
            channel.Deviation = null;
            VisitExtendingChannel(channel);
        }

        private static void VisitExtendingChannel(ExtendingChannelBase channel)
        {
            channel.Extending = null;
            VisitChannelObject(channel);
        }

        /// <summary>
        /// LineSource is the last channel-specific property cleared before the common line reset.
        /// </summary>
        private static void VisitChannelObject(ChannelObjectBase channelObject)
        {
            channelObject.LineSource = null;
            VisitChartLine(channelObject);
        }

        /// <summary>
        /// Only fill, border and label properties are cleared; no alert is restored for shapes.
        /// </summary>
        private static void VisitChartShape(ChartShapeBase shape)
        {
            shape.BorderColor = null;
            shape.BorderStyle = null;
            shape.BorderWidth = null;
            shape.BrushColor = null;
            shape.LabelFont = null;
            shape.LabelVisiblity = null;
        }

        /// <summary>
        /// Takes object so both chart lines and multi-line objects can pass through. Objects that
        /// do not implement IAlertHolder are left unchanged. Alert is dereferenced without a check,
        /// so an alert holder must carry a non-null Alert.
        /// </summary>
        private static void VisitAlert(object chartObject)
        {
            var alertHolder = chartObject as IAlertHolder;
            if (alertHolder != null)
            {
                alertHolder.Alert.RestoreDefault();
            }
        }

        /// <summary>
        /// End point of every line and channel chain: colour, style and width, then the alert.
        /// </summary>
        private static void VisitChartLine(ChartLine line)
        {
            line.Color = null;
            line.Style = null;
            line.Width = null;
            VisitAlert(line);
        }

        /// <summary>
        /// Order balloons add label and border colour on top of the trade-balloon line, width and
        /// font.
        /// </summary>
        private static void VisitOrderBalloon(OrderBalloon balloon)
        {
            balloon.LabelColor = null;
            balloon.BorderColor = null;
            VisitTradeBalloon(balloon);
        }

        private static void VisitTradeBalloon(TradeBalloonBase balloon)
        {
            balloon.LineColor = null;
            balloon.LineWidth = null;
            balloon.Font = null;
        }

        /// <summary>
        /// Accepts any MultiLineObjectBase, including the Andrews pitchfork, despite the parameter
        /// name. MajorLine is dereferenced directly, so it must be non-null.
        /// </summary>
        private static void VisitMultiLineObject(MultiLineObjectBase fibonacciObject)
        {
            fibonacciObject.LabelFont = null;
            fibonacciObject.MajorLine.Color = null;
            fibonacciObject.MajorLine.Style = null;
            fibonacciObject.MajorLine.Width = null;
            // Minor lines also lose Value and Visibility, not just their appearance. An empty
            // MinorLines leaves only the major line and label font reset before the alert.
            foreach (var minorLine in fibonacciObject.MinorLines)
            {
                minorLine.Color = null;
                minorLine.Style = null;
                minorLine.Width = null;
                minorLine.Value = null;
                minorLine.Visibility = null;
            }
            VisitAlert(fibonacciObject);
        }

        #endregion
    }
}
