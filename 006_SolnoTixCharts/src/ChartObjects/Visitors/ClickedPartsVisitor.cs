/*
 * Hit-tests one screen click against chart objects: each Visit method converts the object's chart
 * coordinates to screen pixels with the X and Y transformation services and checks whether
 * ClickPoint lands on a handle or on the body. Matches are appended to one list in visit order,
 * and AffectedPart reports the last one, so of several overlapping objects the one visited latest
 * wins. Most objects are skipped at once when their chart layer is hidden; rate and knockout
 * balloons are gated by their template's placement instead. For each object, handle points are
 * tested before the body, and the first hit returns, so at most one part per object is added.
 * ClickPoint has to be set before the objects are visited.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using IxneDor.Computation;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
using SolnoTix.Charts.Enums;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Visitors
{
    /// <summary>
    /// Visitor that records which part of which chart object lies under ClickPoint; geometry
    /// helpers such as IsInLineArea, GetLineRect, ToLine and SelectionMargin come from the
    /// SizeAwareVisitor base.
    /// </summary>
    public class ClickedPartsVisitor : SizeAwareVisitor, IClickedPartsVisitor
    {
        /// <summary>
        /// The base class receives the template, transformation, size and bar services; these five
        /// fields hold the extra services only this visitor needs, for balloon bounds, market
        /// precision, layer visibility and Gann periods.
        /// </summary>
        private readonly IGdiService _gdiService;
        private readonly IModelTracker _modelTracker;
        private readonly ITradeTextBuilder _tradeTextBuilder;
        private readonly ILayerVisibilityService _visibilityService;
        private readonly IPeriodService _periodService;

        /// <summary>
        /// Every hit found during a pass is appended here in visit order; the list only grows,
        /// because nothing in this class removes entries.
        /// </summary>
        private readonly List<IChartObjectPart> _affectedParts = new List<IChartObjectPart>();

        /// <summary>
        /// Last recorded hit, or null when the list is empty because nothing was hit.
        /// </summary>
        public IChartObjectPart AffectedPart => _affectedParts.LastOrDefault();
        /// <summary>
        /// Click position in screen pixels; every test compares it against geometry already
        /// transformed from chart coordinates.
        /// </summary>
        public Point ClickPoint { get; set; }

        public ClickedPartsVisitor(IGdiService gdiService, IModelTracker modelTracker, ITradeTextBuilder tradeTextBuilder, ITemplateService templateService, ILayerVisibilityService visibilityService, 
            IXTransformationService xTransformationService, IYTransformationService yTransformationService, ISizeService sizeService, IBarService barService, IPeriodService periodService) : 
            base (templateService, xTransformationService, yTransformationService, sizeService, barService)
        {
            // The five services owned by this class are checked here; the remaining constructor
            // arguments go straight to the base constructor.
            if(gdiService == null) throw new ArgumentNullException(nameof(gdiService));
            if(modelTracker == null) throw new ArgumentNullException(nameof(modelTracker));
            if(tradeTextBuilder == null) throw new ArgumentNullException(nameof(tradeTextBuilder));
            if(visibilityService == null) throw new ArgumentNullException(nameof(visibilityService));
            if(periodService == null) throw new ArgumentNullException(nameof(periodService));

            _gdiService = gdiService;
            _modelTracker = modelTracker;
            _tradeTextBuilder = tradeTextBuilder;
            _visibilityService = visibilityService;
            _periodService = periodService;
        }
        /// <summary>
        /// Builds a GDI+ curve through the screen points of the free-hand drawing;
        /// GraphicsPath.IsVisible tests the filled interior of the path, which treats the open
        /// curve as closed, rather than a band around the stroke.
        /// </summary>
        public override void VisitFreeHand(FreeHand curve)
        {
            if(!_visibilityService.IsLayerVisible(ChartLayerType.FreeHands)) return;

            var curvePoints = curve.Points.Select(chartPoint => chartPoint.ToPoint(XTransformationService, YTransformationService)).ToArray();
            // The path is a disposable GDI+ object, so it is released after the single test.
            using (var path = new GraphicsPath())
            {
                path.AddCurve(curvePoints);
                if(path.IsVisible(ClickPoint)) _affectedParts.Add(curve.BodyPart);
            }
        }

        /// <summary>
        /// GetSymbolRect supplies the symbol's screen rectangle; Rectangle.Contains includes the
        /// left and top edges but not the right and bottom ones.
        /// </summary>
        public override void VisitSymbol(Symbol symbol)
        {
            if(!_visibilityService.IsLayerVisible(ChartLayerType.Symbols)) return;

            var symbolRect = GetSymbolRect(symbol);
            if (symbolRect.Contains(ClickPoint)) _affectedParts.Add(symbol.BodyPart);
        }

        /// <summary>
        /// Position balloons only need a bounding-rectangle hit, so they use VisitBalloon directly
        /// rather than the price-line variant.
        /// </summary>
        public override void VisitPositionBalloon(PositionBalloon balloon)
        {
            if(_visibilityService.IsLayerVisible(ChartLayerType.Positions)) VisitBalloon(balloon);
        }
        
        public override void VisitAmalgamatePositionBalloon(AmalgamatePositionBalloon balloon)
        {
            if(_visibilityService.IsLayerVisible(ChartLayerType.Positions)) VisitBalloon(balloon);
        }

        /// <summary>
        /// Rate balloons have no layer switch here; they are tested only when their rate template
        /// places them on the chart and not elsewhere.
        /// </summary>
        public override void VisitRateBalloon(RateBalloon balloon)
        {
            if (TemplateService.GetRateTemplate(balloon.RateType).Placement == BalloonPlacement.Chart)  VisitBalloon(balloon);
        }

        /// <summary>
        /// Stop/limit and attached orders share the PendingOrders layer and also carry a price
        /// line, so both use the price-level test.
        /// </summary>
        public override void VisitStopLimitOrderBalloon(ConditionalOrderBalloon balloon)
        {
            if(_visibilityService.IsLayerVisible(ChartLayerType.PendingOrders)) VisitPriceLevelBalloonObject(balloon);
        }

        public override void VisitIndicatorOrderBalloon(IndicatorOrderBalloon order)
        {
            if(_visibilityService.IsLayerVisible(ChartLayerType.IndicatorOrders)) VisitPriceLevelBalloonObject(order);
        }

        public override void VisitPriceAlert(PriceAlertObject priceAlert)
        {
            if(_visibilityService.IsLayerVisible(ChartLayerType.PriceAlerts)) VisitPriceLevelBalloonObject(priceAlert);
        }

        public override void VisitIndicatorBalloon(IndicatorBalloonObject balloon)
        {
            if(_visibilityService.IsLayerVisible(ChartLayerType.Indicators)) VisitBalloon(balloon);
        }

        public override void VisitTradingSystemBalloon(TradingSystemBalloonObject balloon)
        {
            if(_visibilityService.IsLayerVisible(ChartLayerType.TradingSystems)) VisitBalloon(balloon);
        }

        public override void VisitAttachedOrderBalloon(AttachedOrderBalloon balloon)
        {
            if(_visibilityService.IsLayerVisible(ChartLayerType.PendingOrders)) VisitPriceLevelBalloonObject(balloon);
        }

        /// <summary>
        /// Returns whether the balloon's bounding rectangle contains the click so that
        /// VisitPriceLevelBalloonObject can skip its line test after a body hit.
        /// </summary>
        private bool VisitBalloon(BalloonObject balloon)
        {
            var balloonRect = balloon.GetBoundingRect(_gdiService, _tradeTextBuilder);
            if(!balloonRect.Contains(ClickPoint)) return false;
            _affectedParts.Add(balloon.BodyPart);
            return true;
        }

        /// <summary>
        /// The balloon body takes priority: only when the click misses it is the horizontal band at
        /// TriggerPrice tested, and a hit there records PriceLinePart instead of BodyPart.
        /// </summary>
        private void VisitPriceLevelBalloonObject(PriceLevelBalloonObject balloon)
        {
            if(VisitBalloon(balloon)) return;

            if (GetLineRect(balloon.TriggerPrice).Contains(ClickPoint)) _affectedParts.Add(balloon.PriceLinePart);
        }

        /// <summary>
        /// GetLineRect builds the horizontal band for the price value, the same helper used for
        /// order trigger prices.
        /// </summary>
        public override void VisitHorizontalLine(HorizontalLine line)
        {
            if(!_visibilityService.IsLayerVisible(ChartLayerType.HorizontalLines)) return;

            if (GetLineRect(line.Value).Contains(ClickPoint)) _affectedParts.Add(line.BodyPart);
        }

        public override void VisitVerticalLine(VerticalLine line)
        {
            if(!_visibilityService.IsLayerVisible(ChartLayerType.VerticalLines)) return;

            if (GetVerticalLineRect(line).Contains(ClickPoint)) _affectedParts.Add(line.BodyPart);
        }

        /// <summary>
        /// Triangles, parallelograms and ellipses follow one pattern: a hit on a handle of a
        /// selected shape returns before the body region is tested.
        /// </summary>
        public override void VisitTriangle(Triangle triangle)
        {
            if(!_visibilityService.IsLayerVisible(ChartLayerType.Triangles)) return;

            if(VisitPolygonPoints(triangle)) return;
            VisitPolygonBody(triangle);
        }

        public override void VisitParallelogram(Parallelogram parallelogram)
        {
            if(!_visibilityService.IsLayerVisible(ChartLayerType.Parallelograms)) return;

            if(VisitPolygonPoints(parallelogram)) return;
            VisitPolygonBody(parallelogram);
        }

        public override void VisitEllipse(Ellipse ellipse)
        {
            if(!_visibilityService.IsLayerVisible(ChartLayerType.Ellipses)) return;

            // Ellipses share the handle test with polygons but use an elliptical region for the
            // body, so clicks in the bounding rectangle's corners miss.
            if(VisitPolygonPoints(ellipse)) return;
            VisitEllipseBody(ellipse);
        }

        /// <summary>
        /// The line's own LineExtending wins; only when it is null does the trend-line template
        /// setting apply, and the result decides how far the line is stretched before the body
        /// test.
        /// </summary>
        public override void VisitTrendLine(TrendLine trenLine)
        {
            if(!_visibilityService.IsLayerVisible(ChartLayerType.TrendLines)) return;

            var template = TemplateService.GetChartObjectTemplates().ChartLines.TrendLine;
            VisitVectorChartLine(trenLine, trenLine.LineExtending ?? template.LineExtending);
        }

        public override void VisitTrendLineByAngle(TrendLineByAngle line)
        {
            if(!_visibilityService.IsLayerVisible(ChartLayerType.TrendLinesByAngle)) return;

            var template = TemplateService.GetChartObjectTemplates().ChartLines.TrendLineByAngle;
            VisitVectorChartLine(line, line.LineExtending ?? template.LineExtending);
        }

        /// <summary>
        /// A regression line is tested only against its main line, with no minor lines and never
        /// extended, regardless of any template extension setting.
        /// </summary>
        public override void VisitRegressionLine(RegressionLine line)
        {
            if(!_visibilityService.IsLayerVisible(ChartLayerType.RegressionLine)) return;

            VisitChannelObject(line, TemplateService.GetChartObjectTemplates().ChannelObjects.RegressionLine, LineExtendings.None);
        }
        
        /// <summary>
        /// ToLine returns both the screen line and the extension option to apply; the market's
        /// price decimal places and the period service are passed so the Gann geometry matches the
        /// current instrument.
        /// </summary>
        public override void VisitGannLine(GannLine line)
        {
            if (!_visibilityService.IsLayerVisible(ChartLayerType.GannLines)) return;
            var linePair = line.ToLine(XTransformationService, _periodService, YTransformationService, _modelTracker.Model.Market.PriceDecimalPlaces);
            VisitGannObject(line, linePair);
        }

        public override void VisitGannFan(GannFan fan)
        {
            if (!_visibilityService.IsLayerVisible(ChartLayerType.GannFans)) return;
            var linePair = fan.ToLine(XTransformationService, _periodService, YTransformationService, _modelTracker.Model.Market.PriceDecimalPlaces);
            VisitGannObject(fan, linePair);
        }

        public override void VisitGannGrid(GannGrid grid)
        {
            if (!_visibilityService.IsLayerVisible(ChartLayerType.GannGrids)) return;
            var linePair = grid.ToLine(XTransformationService, _periodService, YTransformationService, _modelTracker.Model.Market.PriceDecimalPlaces);
            VisitGannObject(grid, linePair);
        }

        /// <summary>
        /// Handle points are tested only while the retracement is selected; otherwise the click can
        /// only hit the body, tested against the major line without any extension.
        /// </summary>
        public override void VisitFibonacciRetracement(FibonacciRetracement retracement)
        {
            if(!_visibilityService.IsLayerVisible(ChartLayerType.FibonacciRetracements)) return;
            if(retracement.IsSelected)
            {
                if (IsPointsOverlap(retracement.FirstPoint, ClickPoint))
                {
                    _affectedParts.Add(retracement.FirstPointPart);
                    return;
                }
                if (IsPointsOverlap(retracement.SecondPoint, ClickPoint))
                {
                    _affectedParts.Add(retracement.SecondPointPart);
                    return;
                }
            }

            var line = retracement.GetMajorLine(XTransformationService, YTransformationService);
            if (!IsInLineArea(line, ClickPoint)) return;
            _affectedParts.Add(retracement.BodyPart);
        }

        public override void VisitFibonacciFan(FibonacciFan fan)
        {
            if(!_visibilityService.IsLayerVisible(ChartLayerType.FibonacciFans)) return;
            if(fan.IsSelected)
            {
                if (IsPointsOverlap(fan.FirstPoint, ClickPoint))
                {
                    _affectedParts.Add(fan.FirstPointPart);
                    return;
                }
                if (IsPointsOverlap(fan.SecondPoint, ClickPoint))
                {
                    _affectedParts.Add(fan.SecondPointPart);
                    return;
                }
            }

            // The fan's major line is stretched to the chart's pixel width and height before the
            // body test, so a click beyond the second point can still select it.
            var line = fan.GetMajorLine(XTransformationService, YTransformationService);
            // The ?? binds tighter than ?:, so the object's own flag, or the template flag when
            // that is null, picks extension to the right or none.
            var extendingOption = fan.IsExtendLines ?? TemplateService.GetChartObjectTemplates().FibonacciObjects.FibonacciFan.IsExtendLines
                ? LineExtendings.Right : LineExtendings.None;
            // The return value of Extend is not used, so the hit test relies on its effect on the
            // line it was given.
            LineExtension.Extend(line, extendingOption, SizeService.GetWidth(), SizeService.GetHeight());

            if (!IsInLineArea(line, ClickPoint)) return;
            _affectedParts.Add(fan.BodyPart);
        }

        /// <summary>
        /// Unlike the other Fibonacci objects, both of these lines are built with the size service
        /// as well, and a hit on either one selects the body.
        /// </summary>
        public override void VisitFibonacciTimeExtension(FibonacciTimeExtension extension)
        {
            if(!_visibilityService.IsLayerVisible(ChartLayerType.FibonacciTimeExtensions)) return;
            if(extension.IsSelected)
            {
                if (IsPointsOverlap(extension.FirstPoint, ClickPoint))
                {
                    _affectedParts.Add(extension.FirstPointPart);
                    return;
                }
                if (IsPointsOverlap(extension.SecondPoint, ClickPoint))
                {
                    _affectedParts.Add(extension.SecondPointPart);
                    return;
                }
            }

            // line1 and line2 are tested unextended; the body part is added if the click lies on
            // at least one of them.
            var line1 = extension.GetMajorLine(XTransformationService, YTransformationService, SizeService);
            var line2 = extension.GetAuxiliaryLine(XTransformationService, YTransformationService, SizeService);
               
            if (!IsInLineArea(line1, ClickPoint) && 
                !IsInLineArea(line2, ClickPoint)) return;
            _affectedParts.Add(extension.BodyPart);
        }

        /// <summary>
        /// An arc is hit-tested through its major line only, with no extension.
        /// </summary>
        public override void VisitFibonacciArc(FibonacciArc arc)
        {
            if(!_visibilityService.IsLayerVisible(ChartLayerType.FibonacciArcs)) return;
            if(arc.IsSelected)
            {
                if (IsPointsOverlap(arc.FirstPoint, ClickPoint))
                {
                    _affectedParts.Add(arc.FirstPointPart);
                    return;
                }
                if (IsPointsOverlap(arc.SecondPoint, ClickPoint))
                {
                    _affectedParts.Add(arc.SecondPointPart);
                    return;
                }
            }

            var arcLine = arc.GetMajorLine(XTransformationService, YTransformationService);
            if (!IsInLineArea(arcLine, ClickPoint)) return;
            _affectedParts.Add(arc.BodyPart);
        }

        /// <summary>
        /// A channel has a third handle that is not a stored chart point but the end of the
        /// auxiliary line, computed in screen pixels.
        /// </summary>
        public override void VisitFibonacciChannel(FibonacciChannel channel)
        {
            if(!_visibilityService.IsLayerVisible(ChartLayerType.FibonacciChannels)) return;
            if(channel.IsSelected)
            {
                if (IsPointsOverlap(channel.FirstPoint, ClickPoint))
                {
                    _affectedParts.Add(channel.FirstPointPart);
                    return;
                }
                if (IsPointsOverlap(channel.SecondPoint, ClickPoint))
                {
                    _affectedParts.Add(channel.SecondPointPart);
                    return;
                }
                // The PointF overload is used here because the auxiliary line is already in screen
                // coordinates; ClickPoint converts implicitly from Point to PointF.
                if (IsPointsOverlap(channel.GetAuxiliaryLine(XTransformationService, YTransformationService).Point2, ClickPoint))
                {
                    _affectedParts.Add(channel.ThirdPointPart);
                    return;
                }
            }

            // The major line is extended by the channel's own LinesExtending or, when that is
            // null, by the template's; the auxiliary line tested afterwards is not extended.
            var parallelLine = channel.GetMajorLine(XTransformationService, YTransformationService);
            var extendigOption = channel.LinesExtending ?? TemplateService.GetChartObjectTemplates().FibonacciObjects.FibonacciChannel.LinesExtending;
            LineExtension.Extend(parallelLine, extendigOption, SizeService.GetWidth(), SizeService.GetHeight());

            if (IsInLineArea(parallelLine, ClickPoint))
            {
                _affectedParts.Add(channel.BodyPart);
                return;
            }

            if (!IsInLineArea(channel.GetAuxiliaryLine(XTransformationService, YTransformationService), ClickPoint)) return;
            _affectedParts.Add(channel.BodyPart);
        }

        /// <summary>
        /// The expansion has three stored handles, all checked only while it is selected, before
        /// either line is tested for a body hit.
        /// </summary>
        public override void VisitFibonacciExpansion(FibonacciExpansion expansion)
        {
            if(!_visibilityService.IsLayerVisible(ChartLayerType.FibonacciExpansions)) return;
            if(expansion.IsSelected)
            {
                if (IsPointsOverlap(expansion.FirstPoint, ClickPoint))
                {
                    _affectedParts.Add(expansion.FirstPointPart);
                    return;
                }
                if (IsPointsOverlap(expansion.SecondPoint, ClickPoint))
                {
                    _affectedParts.Add(expansion.SecondPointPart);
                    return;
                }
                if (IsPointsOverlap(expansion.ThirdPoint, ClickPoint))
                {
                    _affectedParts.Add(expansion.ThirdPointPart);
                    return;
                }
            }

            var line1 = expansion.GetMajorLine(XTransformationService, YTransformationService);
            var line2 = expansion.GetAuxiliaryLine(XTransformationService, YTransformationService);

            if (!IsInLineArea(line1, ClickPoint) && 
                !IsInLineArea(line2, ClickPoint)) return;
            _affectedParts.Add(expansion.BodyPart);
        }

        /// <summary>
        /// The three regression-style channels differ only in layer and template;
        /// VisitExtendingChannel does the work for all of them.
        /// </summary>
        public override void VisitStandardDeviationChannel(StandardDeviationChannel channel)
        {
            if(!_visibilityService.IsLayerVisible(ChartLayerType.StandardDeviationChannels)) return;
            var template = TemplateService.GetChartObjectTemplates().ChannelObjects.StandardDeviationChannel;
            VisitExtendingChannel(channel, template);
        }

        public override void VisitStandardErrorChannel(StandardErrorChannel channel)
        {
            if(!_visibilityService.IsLayerVisible(ChartLayerType.StandardErrorChannels)) return;
            var template = TemplateService.GetChartObjectTemplates().ChannelObjects.StandardErrorChannel;
            VisitExtendingChannel(channel, template);
        }

        public override void VisitRaffRegressionChannel(RaffRegressionChannel channel)
        {
            if(!_visibilityService.IsLayerVisible(ChartLayerType.RaffRegressionChannels)) return;
            var template = TemplateService.GetChartObjectTemplates().ChannelObjects.RaffRegressionChannel;
            VisitExtendingChannel(channel, template);
        }

        /// <summary>
        /// A selected channel first offers its parallel line as its own part, tested with the same
        /// extension as the main line; otherwise the channel is treated as an ordinary vector line
        /// with start, end and body.
        /// </summary>
        public override void VisitEquidistantChannel(EquidistantChannel channel)
        {
            if(!_visibilityService.IsLayerVisible(ChartLayerType.EquidistantChannels)) return;
            var template = TemplateService.GetChartObjectTemplates().ChannelObjects;
            var extending = channel.LineExtending ?? template.EquidistantChannel.LineExtending;
            var parallelLine = channel.GetParallelLine(XTransformationService, YTransformationService);
            if (channel.IsSelected && IsInLineArea(parallelLine, extending, ClickPoint))
            {
                _affectedParts.Add(channel.ParallelLinePart);
                return;
            }
            VisitVectorChartLine(channel, extending);
        }

        /// <summary>
        /// Unlike the other multi-point objects, these handle checks do not depend on IsSelected,
        /// so a pitchfork's points respond to clicks even when it is not selected.
        /// </summary>
        public override void VisitAndrewsPitchfork(AndrewsPitchfork pitchfork)
        {
            if(!_visibilityService.IsLayerVisible(ChartLayerType.AndrewsPitchforks)) return;

            if (IsPointsOverlap(pitchfork.FirstPoint, ClickPoint))
            {
                _affectedParts.Add(pitchfork.FirstPointPart);
                return;
            }
            if (IsPointsOverlap(pitchfork.SecondPoint, ClickPoint))
            {
                _affectedParts.Add(pitchfork.SecondPointPart);
                return;
            }
            if (IsPointsOverlap(pitchfork.ThirdPoint, ClickPoint))
            {
                _affectedParts.Add(pitchfork.ThirdPointPart);
                return;
            }
            VisitAndrewsPitchforkBody(pitchfork);
        }

        /// <summary>
        /// IsInOutputArea is the base-class test for the area drawn by the trading system or
        /// indicator output.
        /// </summary>
        public override void VisitTradingSystem(TradingSystemObject tradingSystem)
        {
            if(!_visibilityService.IsLayerVisible(ChartLayerType.TradingSystems)) return;

            if (IsInOutputArea(tradingSystem, ClickPoint)) _affectedParts.Add(tradingSystem.BodyPart);
        }

        public override void VisitIndicatorObject(IndicatorObject indicatorObject)
        {
            if(!_visibilityService.IsLayerVisible(ChartLayerType.Indicators)) return;

            if (IsInOutputArea(indicatorObject, ClickPoint)) _affectedParts.Add(indicatorObject.BodyPart);
        }

        /// <summary>
        /// Like rate balloons, knockout balloons ignore layer visibility and depend only on the
        /// template placing them on the chart.
        /// </summary>
        public override void VisitKnockoutLevelBalloon(KnockoutLevelBalloon balloon)
        {
            if (TemplateService.GetKnockoutLevelTemplate().Placement == BalloonPlacement.Chart) VisitBalloon(balloon);
        }

        /// <summary>
        /// The rotating and resize handles are derived from the comment's geometry and templates,
        /// and they are tested only while the comment is selected; the body uses the region from
        /// ToRegion.
        /// </summary>
        public override void VisitComment(Comment comment)
        {
            if(!_visibilityService.IsLayerVisible(ChartLayerType.Comments)) return;
            if(comment.IsSelected)
            {
                if (IsPointsOverlap(comment.GetRotatingPoint(XTransformationService, YTransformationService, TemplateService), ClickPoint))
                {
                    _affectedParts.Add(comment.RotatingPointPart);
                    return;
                }
                if (IsPointsOverlap(comment.GetResizePoint(XTransformationService, YTransformationService, TemplateService), ClickPoint))
                {
                    _affectedParts.Add(comment.ResizePointPart);
                    return;
                }
            }

            var region = comment.ToRegion(_gdiService, XTransformationService, YTransformationService, TemplateService);
            if (region.IsVisible(ClickPoint)) _affectedParts.Add(comment.BodyPart);
        }

        /// <summary>
        /// Tests the pitchfork's outer parallel and its median line from the third point to the
        /// midpoint of the first two points. The outer distance is the half-length of that pair
        /// times the longest minor-line value. Example: first and second points 100 px apart give a
        /// parallelDistance of 50, and a longest value of 2 passes 100 as the distance to
        /// GetPointOnLine.
        /// </summary>
        private void VisitAndrewsPitchforkBody(AndrewsPitchfork pitchfork)
        {
            var centerLineStart = pitchfork.FirstPoint.ToPoint(XTransformationService, YTransformationService);
            var centerLineEnd = pitchfork.SecondPoint.ToPoint(XTransformationService, YTransformationService);
            var lastPoint = pitchfork.ThirdPoint.ToPoint(XTransformationService, YTransformationService);

            var parallel = Geometry.GetCenter(centerLineStart, centerLineEnd);
            var pitchforkTemplate = TemplateService.GetChartObjectTemplates().ChannelObjects.AndrewsPitchfork;
            // Each minor line's own value is used when set, otherwise the template's value at the
            // same index, so the object's MinorLines and the template's must line up by position.
            var longestLeg = pitchfork.MinorLines.Select((line, i) => line.Value ?? pitchforkTemplate.MinorLines[i].Value).Max();

            var parallelDistance = Geometry.GetDistance(parallel, centerLineStart);
            var outerParallelStart = centerLineStart;
            var outerParallelEnd = centerLineEnd;
            // With a longest value of 1 or less, the outer line stays the segment between the
            // first two points.
            if(longestLeg > 1)
            {
                outerParallelStart = Geometry.GetPointOnLine(centerLineEnd, parallel, parallelDistance * longestLeg);
                outerParallelEnd = Geometry.GetPointOnLine(centerLineStart, parallel, parallelDistance * longestLeg);
            }

            if (IsInLineArea(new Line(outerParallelStart, outerParallelEnd), ClickPoint) || 
                IsInLineArea(new Line(lastPoint,parallel), ClickPoint))
            {
                _affectedParts.Add(pitchfork.BodyPart);
            }
        }

        /// <summary>
        /// The channel's own Extending overrides the template's; the minor lines are built with the
        /// bar and size services, so they match the channel's current screen extent.
        /// </summary>
        private void VisitExtendingChannel(ExtendingChannelBase channel, IExtendingChannelTemplate template)
        {
            var extending = channel.Extending ?? template.Extending;
            VisitChannelObject(channel, template, channel.GetMinorLines(XTransformationService, YTransformationService, BarService, SizeService,template), extending);
        }

        /// <summary>
        /// Minor lines are tested as they are, unextended; only the main line in the other overload
        /// gets the extension.
        /// </summary>
        private void VisitChannelObject(ChannelObjectBase channelObject, IChannelObjectTemplate channelTemplate, IEnumerable<Line> minorLines, LineExtendings extending)
        {
            if (minorLines.Any(line => IsInLineArea(line, ClickPoint))) //if click inside the body of channel
            {
                _affectedParts.Add(channelObject.BodyPart); //then add the body to the result
                return; 
            }
            VisitChannelObject(channelObject, channelTemplate, extending); //if not then check start and end points
        }

        /// <summary>
        /// ToLine yields the main line in screen pixels; its end points serve as handles before any
        /// extension, because extending first would move Point1 and Point2 to the chart borders.
        /// </summary>
        private void VisitChannelObject(ChannelObjectBase channelObject, IChannelObjectTemplate channelTemplate, LineExtendings extending)
        {
            var mirroringLine = ToLine(channelObject, channelTemplate);

            // Start and end handles count only for a selected channel; for an unselected one the
            // click falls through to the body test.
            if (IsPointsOverlap(mirroringLine.Point1, ClickPoint) && channelObject.IsSelected)
            {
                _affectedParts.Add(channelObject.StartPointPart);
                return;
            }

            if (IsPointsOverlap(mirroringLine.Point2, ClickPoint) && channelObject.IsSelected)
            {
                _affectedParts.Add(channelObject.EndPointPart);
                return;
            }

            LineExtension.Extend(mirroringLine, extending, SizeService.GetWidth(), SizeService.GetHeight());
            if (!IsInLineArea(mirroringLine, ClickPoint)) return;
            _affectedParts.Add(channelObject.BodyPart);
        }

        /// <summary>
        /// Uses the shape's cached ScreenShape when present, otherwise builds one from the
        /// transformation services. The rotating handle is tested first, then the corner points;
        /// returning true tells the caller to skip the body test.
        /// </summary>
        private bool VisitPolygonPoints(ChartShapeBase chartShape)
        {
            var screenShape = chartShape.ScreenShape ?? new ScreenShape(chartShape, XTransformationService, YTransformationService);
            if(chartShape.IsSelected)
            {
                if(IsPointsOverlap(screenShape.GetRotatingPoint(), ClickPoint))
                {
                    _affectedParts.Add(chartShape.RotatingPointPart);
                    return true;
                }

                // ChartPointParts is indexed in parallel with ChartPoints, and FindIndex returns
                // the first match, so when two corners overlap the lower index wins.
                var index = Array.FindIndex(chartShape.ChartPoints, p => IsPointsOverlap(p, ClickPoint));
                if(index >= 0)
                {
                    _affectedParts.Add(chartShape.ChartPointParts[index]);
                    return true;
                }
            }

            return false;
        }

        private void VisitPolygonBody(ChartShapeBase chartShape)
        {
            // The same cached-or-built ScreenShape is used as in VisitPolygonPoints, so handles
            // and body are tested against identical geometry.
            var screenShape = chartShape.ScreenShape ?? new ScreenShape(chartShape, XTransformationService, YTransformationService);
            if(screenShape.ToRegion().IsVisible(ClickPoint)) _affectedParts.Add(chartShape.BodyPart);
        }

        private void VisitEllipseBody(Ellipse ellipse)
        {
            var screenShape = ellipse.ScreenShape ?? new ScreenShape(ellipse, XTransformationService, YTransformationService);
            if(screenShape.ToEllipseRegion().IsVisible(ClickPoint)) _affectedParts.Add(ellipse.BodyPart);
        }

        /// <summary>
        /// The handle tests here check overlap before IsSelected, so the transformation runs even
        /// for unselected lines; the body test uses the extension-aware IsInLineArea overload.
        /// </summary>
        private void VisitVectorChartLine(VectorChartLine line, LineExtendings extending)
        {
            if (IsPointsOverlap(line.StartPoint, ClickPoint) && line.IsSelected)
            {
                _affectedParts.Add(line.StartPointPart);
                return;
            }
            if (IsPointsOverlap(line.EndPoint, ClickPoint) && line.IsSelected)
            {
                _affectedParts.Add(line.EndPointPart);
                return;
            }
            if (IsInLineArea(line, extending, ClickPoint))
            {
                _affectedParts.Add(line.BodyPart);
            }
        }

        /// <summary>
        /// Builds a square of side 2 * SelectionMargin centred on the first point. For example,
        /// with a margin of 4 around (10, 10) the square spans 6 up to 14 on each axis;
        /// RectangleF.Contains includes the low edge but not the high one, so a click at (6, 10)
        /// hits and (14, 10) misses.
        /// </summary>
        private static bool IsPointsOverlap(PointF first, PointF second)
        {
            return new RectangleF(first.X - SelectionMargin, first.Y - SelectionMargin, SelectionMargin * 2, SelectionMargin * 2).Contains(second);
        }

        /// <summary>
        /// Converts the stored chart point to screen pixels with the current transformations before
        /// the margin test.
        /// </summary>
        private bool IsPointsOverlap(ChartPoint chartPoint, Point point)
        {
            return IsPointsOverlap(chartPoint.ToPoint(XTransformationService, YTransformationService), point);
        }

        /// <summary>
        /// Shared by Gann lines, fans and grids: the tuple carries the screen line and its
        /// extension option, and handles are tested on the unextended end points before the line is
        /// extended for the body test.
        /// </summary>
        private void VisitGannObject(GannObjectBase gannObject, Tuple<Line, LineExtendings> linePair)
        {
            var line = linePair.Item1;
            var extendigOption = linePair.Item2;

            if (IsPointsOverlap(line.Point1, ClickPoint) && gannObject.IsSelected)
            {
                _affectedParts.Add(gannObject.StartPointPart);
                return;
            }

            if (IsPointsOverlap(line.Point2, ClickPoint) && gannObject.IsSelected)
            {
                _affectedParts.Add(gannObject.EndPointPart);
                return;
            }

            LineExtension.Extend(line, extendigOption, SizeService.GetWidth(), SizeService.GetHeight());
            // Only the extended line is tested, so a click along the extension selects the Gann
            // object just as a click on its original segment would.
            if (!IsInLineArea(line, ClickPoint)) return;            
            _affectedParts.Add(gannObject.BodyPart);
        }
    }
}
