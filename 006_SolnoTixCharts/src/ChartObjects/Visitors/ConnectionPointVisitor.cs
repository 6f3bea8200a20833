/*
 * Computes the two screen points, Start and End, of a connector joining a comment to a chart
 * object. The caller fills CommentPoints with the comment's outline points and then visits the
 * object. Each override turns the object into screen coordinates through the X and Y
 * transformation services and picks one of three helpers. SetPriceLevelConnection ends on the
 * price line with a slanted connector. SetLineConnections finds the nearest point on a segment.
 * SetPeakPoints finds the figure vertex nearest the comment. Types without an override, and
 * balloons skipped by a guard, leave Start and End at whatever values they held before.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using IxneDor.Computation;
using SolnoTix.Algo.Enums;
using SolnoTix.Charts.ChartObjects.Constants;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Layers.Chart.ObjectDrawers;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces;
using Symbol = SolnoTix.Charts.ChartObjects.Implementations.Symbol;

namespace SolnoTix.Charts.ChartObjects.Visitors
{
    public class ConnectionPointVisitor : ChartObjectVisitorBase
    {
        /// <summary>
        /// This value is used only when a Gann object computes its own end point.
        /// </summary>
        private readonly int _priceDecimalPlaces;
        private readonly IBarService _barService;
        private readonly IPeriodService _periodService;
        private readonly ISizeService _sizeService;
        private readonly IXTransformationService _xTransformationService;
        private readonly IYTransformationService _yTransformationService;
        /// <summary>
        /// The template service is queried on each Templates access. It supplies the symbol's
        /// default size and each channel's line source.
        /// </summary>
        private readonly ITemplateService _templateService;

        /// <summary>
        /// Each read asks the service again, so a template change takes effect on the next visit.
        /// </summary>
        public IChartObjectTemplates Templates
        {
            get { return _templateService.GetChartObjectTemplates(); }
        }

        /// <summary>
        /// Every helper reads this array, so it must be set and non-empty before a visit. Max, Min
        /// and First throw on an empty sequence, and index 0 throws on an empty array.
        /// </summary>
        public PointF[] CommentPoints { get; set;
        }

        /// <summary>
        /// Start stays null until a visit reaches one of the helpers. After that it holds the
        /// comment-side endpoint.
        /// </summary>
        public PointF? Start { get; set; }

        public PointF? End { get; set; }

        public ConnectionPointVisitor(int priceDecimalPlaces, IBarService barService, IPeriodService periodService,
            ISizeService sizeService, IXTransformationService xTransformationService,
            IYTransformationService yTransformationService, ITemplateService templateService)
        {
            // The decimal-place count is stored before the null checks, because only the
            // reference-typed services can be null.
            _priceDecimalPlaces = priceDecimalPlaces;
            if (barService == null)
            {
                throw new ArgumentNullException("barService");
            }

            if (periodService == null)
            {
                throw new ArgumentNullException("periodService");
            }

            if (sizeService == null)
            {
                throw new ArgumentNullException("sizeService");
            }

            if (xTransformationService == null)
            {
                throw new ArgumentNullException("xTransformationService");
            }

            if (yTransformationService == null)
            {
                throw new ArgumentNullException("yTransformationService");
            }

            if (templateService == null)
            {
                throw new ArgumentNullException("templateService");
            }

            _barService = barService;
            _periodService = periodService;
            _sizeService = sizeService;
            _xTransformationService = xTransformationService;
            _yTransformationService = yTransformationService;
            _templateService = templateService;
        }

        public override void VisitSymbol(Symbol symbol)
        {
            // The symbol's anchor converted to screen pixels. It is treated as the centre of its
            // text.
            var point = new PointF(_xTransformationService.GetScreenXByDate(symbol.Date), (float)_yTransformationService.GetYByValue(symbol.Value));
            
            // If the symbol has no size of its own, the size falls back to the symbol template.
            SymbolSize size = symbol.Size ?? Templates.Symbol.Size;

            var textSize = TextRenderer.MeasureText(symbol.Text,
                                                          SymbolConstants.ToFont(size));

            // These are the four corners of the text box centred on the anchor. For example, an
            // anchor at (100, 50) with 40x20 text gives (80, 40), (120, 40), (80, 60) and (120,
            // 60).
            SetPeakPoints(new PointF(point.X - (float)textSize.Width / 2, point.Y - (float)textSize.Height / 2),
                          new PointF(point.X + (float)textSize.Width / 2, point.Y - (float)textSize.Height / 2),
                          new PointF(point.X - (float)textSize.Width / 2, point.Y + (float)textSize.Height / 2),
                          new PointF(point.X + (float)textSize.Width / 2, point.Y + (float)textSize.Height / 2));
        }

        public override void VisitHorizontalLine(HorizontalLine line)
        {
            // A null minX lets the connector end lie anywhere left of the comment.
            SetPriceLevelConnection(line.Value, null);
        }

        public override void VisitVerticalLine(VerticalLine line)
        {
            var x = _xTransformationService.GetScreenXByDate(line.Date);

            var start = new PointF(x, 0);

            // The vertical line spans from the top edge (y 0) to the full chart height at the
            // line's date.
            var end = new PointF(x, _sizeService.GetHeight());

            SetLineConnections(start, end);
        }

        public override void VisitPositionBalloon(PositionBalloon balloon)
        {
            // Without a position there is nothing to anchor to, so Start and End are not touched.
            if (balloon.Position != null)
            {
                // The connector's end is clamped so it never lies left of the screen X of the
                // position's last change.
                SetPriceLevelConnection(balloon.TriggerPrice, _xTransformationService.GetScreenXByDate(balloon.Position.LastChangeDate));
            }
        }
        
        public override void VisitAmalgamatePositionBalloon(AmalgamatePositionBalloon balloon)
        {
            // A balloon with no position details is skipped. Otherwise the end is clamped to the
            // balloon's LastChangeDate.
            if (balloon.PositionDetails.Any())
            {
                SetPriceLevelConnection(balloon.TriggerPrice, _xTransformationService.GetScreenXByDate(balloon.LastChangeDate));
            }
        }

        public override void VisitAttachedOrderBalloon(AttachedOrderBalloon balloon)
        {
            // These balloons connect only while they have an order.
            if (balloon.Order != null)
            {
                SetPriceLevelConnection(balloon.TriggerPrice, null);
            }
        }

        public override void VisitPriceAlert(PriceAlertObject priceAlert)
        {
            SetPriceLevelConnection(priceAlert.TriggerPrice, null);
        }
        
        public override void VisitIndicatorOrderBalloon(IndicatorOrderBalloon order)
        {
            SetPriceLevelConnection(order.TriggerPrice, null);
        }

        public override void VisitStopLimitOrderBalloon(ConditionalOrderBalloon balloon)
        {
            if (balloon.Order != null)
            {
                SetPriceLevelConnection(balloon.TriggerPrice, null);
            }
        }

        public override void VisitAndrewsPitchfork(AndrewsPitchfork pitchfork)
        {
            // Only the first two points define the segment the comment attaches to.
            SetLineConnections(pitchfork.FirstPoint, pitchfork.SecondPoint);
        }
        public override void VisitEllipse(Ellipse ellipse)
        {
            // The ellipse's ChartPoints serve as the figure vertices for the nearest-vertex
            // search.
            SetPeakPoints(ellipse.ChartPoints);
        }

        public override void VisitTriangle(Triangle triangle)
        {
            SetPeakPoints(triangle.ChartPoints);
        }

        public override void VisitParallelogram(Parallelogram parallelogram)
        {
            SetPeakPoints(parallelogram.ChartPoints);
        }

        public override void VisitEquidistantChannel(EquidistantChannel channel)
        {
            SetLineConnections(channel.StartPoint, channel.EndPoint);
        }

        public override void VisitFibonacciArc(FibonacciArc arc)
        {
            SetLineConnections(arc.FirstPoint, arc.SecondPoint);
        }

        public override void VisitFibonacciChannel(FibonacciChannel channel)
        {
            SetLineConnections(channel.FirstPoint, channel.SecondPoint);
        }

        public override void VisitFibonacciExpansion(FibonacciExpansion expansion)
        {
            SetLineConnections(expansion.FirstPoint, expansion.SecondPoint);
        }

        public override void VisitFibonacciFan(FibonacciFan fan)
        {
            SetLineConnections(fan.FirstPoint, fan.SecondPoint);
        }

        public override void VisitFibonacciRetracement(FibonacciRetracement retracement)
        {
            SetLineConnections(retracement.FirstPoint, retracement.SecondPoint);
        }

        public override void VisitFibonacciTimeExtension(FibonacciTimeExtension extension)
        {
            SetLineConnections(extension.FirstPoint, extension.SecondPoint);
        }

        public override void VisitGannFan(GannFan fan)
        {
            // All three Gann types share one helper that asks the object itself for its end point.
            SetGanConnection(fan);
        }

        public override void VisitGannGrid(GannGrid grid)
        {
            SetGanConnection(grid);
        }

        public override void VisitGannLine(GannLine line)
        {
            SetGanConnection(line);
        }

        public override void VisitTrendLineByAngle(TrendLineByAngle line)
        {
            SetLineConnections(line.StartPoint, line.EndPoint);
        }

        public override void VisitTrendLine(TrendLine trenLine)
        {
            SetLineConnections(trenLine.StartPoint, trenLine.EndPoint);
        }

        public override void VisitStandardErrorChannel(StandardErrorChannel channel)
        {
            // Each channel type passes its own template, whose LineSource decides which line
            // GetLine returns for the connection.
            SetChannelConnection(channel, Templates.ChannelObjects.StandardErrorChannel);
        }

        public override void VisitStandardDeviationChannel(StandardDeviationChannel channel)
        {
            SetChannelConnection(channel, Templates.ChannelObjects.StandardDeviationChannel);
        }

        public override void VisitRaffRegressionChannel(RaffRegressionChannel channel)
        {
            SetChannelConnection(channel, Templates.ChannelObjects.RaffRegressionChannel);
        }

        public override void VisitRegressionLine(RegressionLine line)
        {
            SetChannelConnection(line, Templates.ChannelObjects.RegressionLine);
        }

        /// <summary>
        /// Maps chart points (date, value) to screen points in the same order they were given.
        /// </summary>
        private PointF[] ToPoints(params ChartPoint[] points)
        {
            return points
                .Select(point => ToPoint(point))
                .ToArray();
        }
        
        private PointF ToPoint(ChartPoint point)
        {
            return ToPoint(point.Date, point.Value);
        }

        private PointF ToPoint(DateTime date, decimal value)
        {
            return new PointF(_xTransformationService.GetScreenXByDate(date), (float)_yTransformationService.GetYByValue(value));
        }

        /// <summary>
        /// The start point comes from the chart point. The end point is derived by the Gann object
        /// using the period and price precision.
        /// </summary>
        private void SetGanConnection(GannObjectBase gannObject)
        {
            var start = ToPoint(gannObject.StartPoint);

            var end = gannObject.GetEndPoint(_xTransformationService, _periodService, _yTransformationService, _priceDecimalPlaces);
            
            SetLineConnections(start, end);
        }

        /// <summary>
        /// The channel's line is measured in screen space using bar and size data. Its two points
        /// then become the segment.
        /// </summary>
        private void SetChannelConnection(ChannelObjectBase channel, IChannelObjectTemplate template)
        {
            var line = channel.GetLine(
                _xTransformationService,
                _yTransformationService,
                _barService,
                _sizeService,
                template.LineSource);

            SetLineConnections(line.Point1, line.Point2);
        }

        /// <summary>
        /// Attaches the connector to a horizontal price line. Start is the leftmost comment point
        /// on the comment edge nearest the line, and End lies on the line, shifted left in
        /// proportion to the vertical gap.
        /// </summary>
        private void SetPriceLevelConnection(decimal triggerPrice, float? minX)
        {
            int ration = BalloonDrawer.NormalAngleRation;
            // This is the screen Y of the price line. The comparisons below treat larger Y as
            // further along the same axis as the comment's maximum Y.
            var priceLineY = (float)_yTransformationService.GetYByValue(triggerPrice);

            var maxCommentY = CommentPoints.Max(p => p.Y);
            var minCommentY = CommentPoints.Min(p => p.Y);
            // upOffset is positive only when the price line's Y exceeds every comment Y. When both
            // are equal the else branches are used.
            var upOffset = priceLineY - maxCommentY;
            var downOffset = minCommentY - priceLineY;
            // Ordering by X makes First pick the leftmost point among those on the chosen edge.
            // Exact float equality works here because maxCommentY and minCommentY were taken from
            // the same array.
            var ordered = CommentPoints.OrderBy(p => p.X);
            Start = upOffset > 0
                ? ordered.First(p => p.Y == maxCommentY)
                : ordered.First(p => p.Y == minCommentY);

            // If the line lies inside the comment's Y span, downOffset is negative, so
            // horizontalOffset is negative and End moves right of Start.
            var verticalOffset = upOffset > 0 ? upOffset : downOffset;

            // Example: comment Y from 10 to 30 with its leftmost lower point at X 50, and a price
            // line at Y 90. Then upOffset is 60, Start is (50, 30), and End.X is 50 − 60 / ration.
            var horizontalOffset = verticalOffset / ration;

            var x = Start.Value.X - horizontalOffset;

            if (minX.HasValue)
            {
                // With a minX, End.X is raised to it if the slanted offset would land further
                // left.
                x = Math.Max(x, minX.Value);
            }

            End = new PointF(x, priceLineY); 
        }

        private void SetPeakPoints(params ChartPoint[] figurePoints)
        {
            SetPeakPoints(ToPoints(figurePoints));
        }

        /// <summary>
        /// Uses the average of the figure's vertices as its centre. Start is the comment point
        /// closest to that centre, and End is the figure vertex closest to Start. Average throws if
        /// figurePoints is empty.
        /// </summary>
        private void SetPeakPoints(params PointF[] figurePoints)
        {
            var centerPoint = new PointF(figurePoints.Average(p => p.X), figurePoints.Average(p => p.Y));
            Start = Geometry.GetClosestPoint(centerPoint, CommentPoints);
            End = Geometry.GetClosestPoint(Start.Value, figurePoints);
        }

        private void SetLineConnections(ChartPoint start, ChartPoint end)
        {
            SetLineConnections(ToPoint(start), ToPoint(end));
        }
        
        /// <summary>
        /// Tries every comment point against the segment and keeps the pair with the shortest
        /// distance. Because the comparison is strict, on a tie the earlier comment point wins.
        /// </summary>
        private void SetLineConnections(PointF start, PointF end)
        {
            Start = CommentPoints[0];
            End = GetPerdenicularIntersectionOrClosestPoint(CommentPoints[0], start, end);
            var distance = Geometry.GetDistance(Start.Value, End.Value);
            foreach (var point in CommentPoints.Skip(1))
            {
                var perpendicularIntersection = GetPerdenicularIntersectionOrClosestPoint(point, start, end);
                var newDistance = Geometry.GetDistance(perpendicularIntersection, point);
                if (newDistance < distance)
                {
                    Start = point;
                    End = perpendicularIntersection;
                    distance = newDistance;
                }
            }
        }

        /// <summary>
        /// Returns the foot of the perpendicular from custom when it falls within the segment's
        /// bounding box. Otherwise it returns whichever endpoint is nearest that foot, so the
        /// result always lies on the segment or at one of its ends.
        /// </summary>
        private static PointF GetPerdenicularIntersectionOrClosestPoint(PointF custom, PointF start, PointF end)
        {
            var intercestion = GetPerpendicularIntersection(custom, start, end);

            // System.Windows.Rect uses doubles and Contains includes the edges. A horizontal or
            // vertical segment therefore gives a zero-height or zero-width box that still contains
            // points on the line.
            var rect = new System.Windows.Rect(Math.Min(start.X, end.X), Math.Min(start.Y, end.Y), Math.Abs(start.X - end.X), Math.Abs(start.Y - end.Y));
            if (rect.Contains(intercestion.X, intercestion.Y))
            {
                return intercestion;
            }

            return Geometry.GetClosestPoint(intercestion, new[] { start, end });
        }

        /// <summary>
        /// Writes the line through p1 and p2 as A·x + B·y + C = 0. The perpendicular through custom
        /// is B·x − A·y + pC = 0, and the two are solved by Cramer's rule.
        /// </summary>
        private static PointF GetPerpendicularIntersection(PointF custom, PointF p1, PointF p2)
        {
            // A, B, C - line parameters A * x + B * y + C = 0
            var A = p1.Y - p2.Y;
            var B = p2.X - p1.X;
            var C = p1.X * p2.Y - p2.X * p1.Y;
            var pA = B; // A - line parameters of perpendicular line
            var pB = -A; // B - line parameters of perpendicular line
            // pC is chosen so the perpendicular line passes through custom.
            var pC = -(pA * custom.X + pB * custom.Y); // C - line parameters of perpendicular line

            // Example: p1 (0, 0), p2 (10, 0) and custom (3, 5) give A 0, B 10, C 0 and pA 10, pB
            // 0, pC −30. The denominator is −100, which yields (3, 0). If p1 equals p2, the
            // denominator is 0 and float division gives NaN instead of throwing.
            var intersection = new PointF(
                -(C * pB - pC * B) / (A * pB - pA * B),
                -(A * pC - pA * C) / (A * pB - pA * B));

            return intersection;
        }
    }
}
