/*
 * Applies one step of a mouse drag to whichever chart object is visited: the caller sets Point
 * (pointer position in screen coordinates) and DeltaX/DeltaY (the offset to apply) before each
 * Visit call, because every method reads them. FindPart, inherited from PartAwareVisitor, tells
 * which handle of the object was grabbed. A body drag shifts all anchors by the delta, and a
 * handle drag moves one anchor either by the delta or straight to the pointer. Chart anchors hold
 * dates and prices, so positions go to screen space through the X and Y transformation services
 * and back again. Trading balloons move on screen and take a new price only after Calculator
 * validates it, and fixed-size shapes recompute their dependent points so the geometry stays
 * consistent.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows;
using IxneDor.Algo.Interfaces;
using IxneDor.Computation;
using SolnoTix;
using SolnoTix.Interfaces;
using GALVENO.UI.Extensions;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using Geometry = SolnoTix.Charts.ChartObjects.Implementations.Helpers.Geometry;
using SolnoTix.Charts.ChartObjects.Implementations.Trading;
using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Visitors
{
    public class MoveVisitor : PartAwareVisitor, IMoveVisitor
    {
        /// <summary>
        /// Ellipses hold exactly four chart points; VisitEllipseChartShape throws on any other
        /// count and finds neighbouring points with index arithmetic modulo this value.
        /// </summary>
        private const int EllipseChartPointsCount = 4;
        /// <summary>
        /// Parallelograms hold eight chart points, with vertices at even indexes and edge midpoints
        /// at odd ones, as the i % 2 test and the index arithmetic in the two MoveParallelogram
        /// helpers read them.
        /// </summary>
        private const int ParallelogramChartPointsCount = 8;

        private readonly IModelTracker _modelTracker;
        private readonly IChartObjectService _chartObjectService;
        private readonly ISizeService _sizeService;
        private readonly IXTransformationService _xTransformationService;
        private readonly IYTransformationService _yTransformationService;
        private readonly IBarService _barService;
        private readonly IPeriodService _periodService;
        private readonly ITemplateService _templateService;

        /// <summary>
        /// Read from the tracked model on every access rather than cached, and may be null, so the
        /// price-validation paths test it before calling Calculator.
        /// </summary>
        private ITick CurrentTick
        {
            get { return _modelTracker.Model.Tick; }
        }

        /// <summary>
        /// Read from the tracked model on every access, so it reflects the market current at the
        /// moment of the drag.
        /// </summary>
        private IMarket Market
        {
            get { return _modelTracker.Model.Market; }
        }

        /// <summary>
        /// Absolute pointer position in screen pixels; handle drags for Fibonacci, Gann, channel
        /// and comment objects use it as the target, while body drags use DeltaX/DeltaY instead.
        /// </summary>
        public System.Windows.Point Point { get; set; }

        /// <summary>
        /// Horizontal screen offset added to the current positions of whatever the drag moves.
        /// </summary>
        public double DeltaX { get; set; }

        /// <summary>
        /// Vertical screen offset, in the same pixel space as DeltaX.
        /// </summary>
        public double DeltaY { get; set; }

        private double X
        {
            get { return Point.X; }
        }

        private double Y
        {
            get { return Point.Y; }
        }

        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentNullException naming that
        /// parameter, so the visitor is never built half-wired.
        /// </summary>
        public MoveVisitor(
            IModelTracker modelTracker,
            IChartObjectService chartObjectService,
            ISizeService sizeService,
            IXTransformationService xTransformationService,
            IYTransformationService yTransformationService,
            IBarService barService,
            IPeriodService periodService,
            ITemplateService templateService)
        {
            if (modelTracker == null)
                throw new ArgumentNullException("modelTracker");

            if (chartObjectService == null)
                throw new ArgumentNullException("chartObjectService");

            if (sizeService == null)
                throw new ArgumentNullException("sizeService");

            if (xTransformationService == null)
                throw new ArgumentNullException("xTransformationService");

            if (yTransformationService == null)
                throw new ArgumentNullException("yTransformationService");

            if (barService == null)
                throw new ArgumentNullException("barService");

            if (periodService == null)
                throw new ArgumentNullException("periodService");

            if (templateService == null)
                throw new ArgumentNullException("templateService");

            _modelTracker = modelTracker;
            _chartObjectService = chartObjectService;
            _sizeService = sizeService;
            _xTransformationService = xTransformationService;
            _yTransformationService = yTransformationService;
            _barService = barService;
            _periodService = periodService;
            _templateService = templateService;
        }

        /// <summary>
        /// A freehand curve has no separate handles, so every stored point shifts by the same delta
        /// whatever part was hit.
        /// </summary>
        public override void VisitFreeHand(FreeHand curve)
        {
            foreach (var point in curve.Points)
            {
                point.Move(DeltaX, DeltaY, _xTransformationService, _yTransformationService);
            }
        }

        /// <summary>
        /// Round-trips through screen space: date and value become pixels, the delta is added, and
        /// the result is converted back. Y is cast to int first, so a fractional delta is
        /// truncated, e.g. 100.0 + 2.7 = 102.7 becomes pixel 102.
        /// </summary>
        public override void VisitSymbol(Symbol symbol)
        {
            double x = _xTransformationService.GetScreenXByDate(symbol.Date);
            double y = (double)_yTransformationService.GetYByValue(symbol.Value);

            x += DeltaX;
            y += DeltaY;

            symbol.Date = _xTransformationService.GetDateByScreenX(x);
            symbol.Value = _yTransformationService.GetValueByY((int) y);
        }

        /// <summary>
        /// A body hit moves the balloon on screen; a hit on the price line sets NewPrice from the
        /// pointer's Y, so the line follows the cursor rather than accumulating deltas.
        /// </summary>
        public override void VisitIndicatorOrderBalloon(IndicatorOrderBalloon order)
        {
            if (MoveInScreen(order) == order.PriceLinePart)
            {
                order.NewPrice = _yTransformationService.GetValueByY((decimal) Y);
            }
        }

        /// <summary>
        /// Same split as the indicator order balloon: the body moves on screen, and the price line
        /// takes its new price from the pointer's Y.
        /// </summary>
        public override void VisitPriceAlert(PriceAlertObject priceAlert)
        {
            if (MoveInScreen(priceAlert) == priceAlert.PriceLinePart)
            {
                priceAlert.NewPrice = _yTransformationService.GetValueByY((decimal) Y);
            }
        }

        /// <summary>
        /// Line drags are validated before the price changes; body drags also carry the linked OCO
        /// balloon along. Any other part does nothing.
        /// </summary>
        public override void VisitStopLimitOrderBalloon(ConditionalOrderBalloon balloon)
        {
            var part = FindPart(balloon);
            if (part == balloon.PriceLinePart)
            {
                HandleLineDragging(balloon);
            }
            if (part == balloon.BodyPart)
            {
                HandleBalloonDragging(balloon);
            }
        }

        /// <summary>
        /// MoveInScreen runs first, so a body drag still moves the balloon even though the method
        /// then returns; only price-line drags on a balloon with a parent order go on to pricing.
        /// </summary>
        public override void VisitAttachedOrderBalloon(AttachedOrderBalloon balloon)
        {
            if (MoveInScreen(balloon) != balloon.PriceLinePart)
            {
                return;
            }

            if (balloon.ParentOrder == null)
            {
                return;
            }

            // The proposed price comes from the pointer's Y. It is kept only when a tick exists
            // and Calculator.IsPriceValidAttached accepts it; otherwise NewPrice keeps its last
            // accepted value. The negated stop and position flags are passed by position, so their
            // order must match the Calculator signature.
            var price = _yTransformationService.GetValueByY((decimal) Y);
            if (CurrentTick != null && Calculator.IsPriceValidAttached(
                balloon.ParentOrder.IsBuy, 
                !balloon.Order.IsStopOrder, 
                !balloon.ParentOrder.IsPosition, 
                Market,
                CurrentTick,
                balloon.ParentOrder.TriggerPrice, 
                price, 
                balloon.Order.Guaranteed))
            {
                balloon.NewPrice = price;
            }
        }

        /// <summary>
        /// Position balloons can only be dragged by the body; the part MoveInScreen returns is
        /// ignored, so hits on other parts change nothing.
        /// </summary>
        public override void VisitPositionBalloon(PositionBalloon balloon)
        {
            MoveInScreen(balloon);
        }

        public override void VisitAmalgamatePositionBalloon(AmalgamatePositionBalloon balloon)
        {
            MoveInScreen(balloon);
        }

        public override void VisitRateBalloon(RateBalloon balloon)
        {
            MoveInScreen(balloon);
        }

        public override void VisitIndicatorBalloon(IndicatorBalloonObject balloon)
        {
            MoveInScreen(balloon);
        }

        public override void VisitTradingSystemBalloon(TradingSystemBalloonObject balloon)
        {
            MoveInScreen(balloon);
        }

        /// <summary>
        /// Shared by every balloon type: only a body hit moves the balloon, and EnsureIsVisible
        /// then receives the current chart width and height to keep it within the chart. The part
        /// found is returned so callers can branch on line hits without calling FindPart again.
        /// </summary>
        private IChartObjectPart MoveInScreen(BalloonObject balloon)
        {
            var part = FindPart(balloon);

            if (part == balloon.BodyPart)
            {
                balloon.X += DeltaX;
                balloon.Y += DeltaY;
                balloon.EnsureIsVisible(_sizeService.GetWidth(), _sizeService.GetHeight());
            }

            return part;
        }

        /// <summary>
        /// The price comes from the pointer's Y and is applied only when tick and market both exist
        /// and Calculator.IsPriceValidDrag accepts it for this order; a rejected price leaves
        /// NewPrice unchanged.
        /// </summary>
        private void HandleLineDragging(ConditionalOrderBalloon balloon)
        {
            var price = _yTransformationService.GetValueByY((decimal) Y);
            if (CurrentTick != null && Market != null && Calculator.IsPriceValidDrag(balloon.Order, Market, CurrentTick, price))
            {
                balloon.NewPrice = price;
            }
        }

        /// <summary>
        /// Moves the balloon, keeps it within the chart, then looks for a ConditionalOrderBalloon
        /// whose order's OcoOrderId equals this balloon's OrderId and shifts it by the same delta,
        /// so an OCO pair moves together. The partner is shifted but not passed to EnsureIsVisible.
        /// </summary>
        private void HandleBalloonDragging(TradeBalloonBase balloon)
        {
            balloon.X += DeltaX;
            balloon.Y += DeltaY;
            balloon.EnsureIsVisible(_sizeService.GetWidth(), _sizeService.GetHeight());

            var secondButton =
                _chartObjectService.Find<ConditionalOrderBalloon>(p => p.Order.OcoOrderId == balloon.OrderId);

            if (secondButton == null)
            {
                return;
            }

            secondButton.X += DeltaX;
            secondButton.Y += DeltaY;
        }

        /// <summary>
        /// Writes the three screen points back into the expansion's chart points. PointF is a
        /// struct, so the Correct helpers below adjust local copies and nothing changes on the
        /// object until this call.
        /// </summary>
        private void CorrectFibonacciExpansion(
            FibonacciExpansion expansion, 
            System.Drawing.PointF firstPoint, 
            System.Drawing.PointF secondPoint, 
            System.Drawing.PointF thirdPoint)
        {
            expansion.FirstPoint.FromPointF(firstPoint, _xTransformationService, _yTransformationService);
            expansion.SecondPoint.FromPointF(secondPoint, _xTransformationService, _yTransformationService);
            expansion.ThirdPoint.FromPointF(thirdPoint, _xTransformationService, _yTransformationService);
        }

        /// <summary>
        /// With the first point dragged to the pointer, the second and third X values are raised to
        /// at least the first's, keeping the order left to right. If both legs run the same
        /// vertical way, the second point is flattened onto the first's Y. Example: Y values 100,
        /// 150, 200 give two positive differences, so second.Y becomes 100. A zero difference
        /// counts as -1.
        /// </summary>
        private void CorrectFibonacciExpansionFirstPoint(
            FibonacciExpansion expansion,
            System.Drawing.PointF firstPoint, 
            System.Drawing.PointF secondPoint, 
            System.Drawing.PointF thirdPoint)
        {
            if (secondPoint.X < firstPoint.X)
            {
                secondPoint.X = firstPoint.X;
            }
            if (thirdPoint.X < firstPoint.X)
            {
                thirdPoint.X = firstPoint.X;
            }
            if ((secondPoint.Y - firstPoint.Y > 0 ? 1 : -1) ==
                (thirdPoint.Y - secondPoint.Y > 0 ? 1 : -1))
            {
                secondPoint.Y = firstPoint.Y;
            }

            CorrectFibonacciExpansion(expansion, firstPoint, secondPoint, thirdPoint);
        }

        /// <summary>
        /// The second point is the pivot: the first X is pulled back to at most its X and the third
        /// X is pushed to at least it. When both legs run the same way, the shorter leg is
        /// flattened. Example: Y values 100, 150, 160 give legs of 50 and 10 with the same sign; 10
        /// &lt; 50, so third.Y becomes 150.
        /// </summary>
        private void CorrectFibonacciExtensionSecondPoint(
            FibonacciExpansion expansion,
            System.Drawing.PointF firstPoint,
            System.Drawing.PointF secondPoint,
            System.Drawing.PointF thirdPoint)
        {
            if (firstPoint.X > secondPoint.X)
            {
                firstPoint.X = secondPoint.X;
            }
            if (thirdPoint.X < secondPoint.X)
            {
                thirdPoint.X = secondPoint.X;
            }
            if ((secondPoint.Y - firstPoint.Y > 0 ? 1 : -1) == (thirdPoint.Y - secondPoint.Y > 0 ? 1 : -1))
            {
                if (Math.Abs(thirdPoint.Y - secondPoint.Y) < Math.Abs(firstPoint.Y - secondPoint.Y))
                {
                    thirdPoint.Y = secondPoint.Y;
                }
                else
                {
                    firstPoint.Y = secondPoint.Y;
                }
            }

            CorrectFibonacciExpansion(expansion, firstPoint, secondPoint, thirdPoint);
        }

        /// <summary>
        /// The third point is the rightmost bound: the first and second X values are clamped to at
        /// most its X. When both legs run the same way, the second point takes the third's Y.
        /// </summary>
        private void CorrectFibonacciExpansionThirdPoint(
            FibonacciExpansion expansion,
            System.Drawing.PointF firstPoint,
            System.Drawing.PointF secondPoint,
            System.Drawing.PointF thirdPoint)
        {
            if (firstPoint.X > thirdPoint.X)
            {
                firstPoint.X = thirdPoint.X;
            }
            if (secondPoint.X > thirdPoint.X)
            {
                secondPoint.X = thirdPoint.X;
            }
            if ((secondPoint.Y - firstPoint.Y > 0 ? 1 : -1) == (thirdPoint.Y - secondPoint.Y > 0 ? 1 : -1))
            {
                secondPoint.Y = thirdPoint.Y;
            }

            CorrectFibonacciExpansion(expansion, firstPoint, secondPoint, thirdPoint);
        }

        /// <summary>
        /// A handle drag puts that anchor exactly at the pointer, and a body drag shifts both
        /// anchors by the delta. Any other part, such as no hit, leaves the object unchanged.
        /// </summary>
        private void VisitFibonacciObject(FibonacciObjectBase fibonacciObject)
        {
            var part = FindPart(fibonacciObject);

            if (part == fibonacciObject.FirstPointPart)
            {
                fibonacciObject.FirstPoint.FromPointF(
                    new System.Drawing.PointF((float) X, (float) Y), _xTransformationService, _yTransformationService);
            }
            else if (part == fibonacciObject.SecondPointPart)
            {
                fibonacciObject.SecondPoint.FromPointF(
                    new System.Drawing.PointF((float) X, (float) Y), _xTransformationService, _yTransformationService);
            }
            else if (part == fibonacciObject.BodyPart)
            {
                MovePoint(fibonacciObject.FirstPoint);
                MovePoint(fibonacciObject.SecondPoint);
            }
        }

        /// <summary>
        /// Handle drags apply only when the date under the pointer is earlier than the bar
        /// service's first date (IsLessFirstBar). Body drags skip that test here because
        /// MoveChannelObject applies it to the shifted dates instead.
        /// </summary>
        private void VisitChannelObject(ChannelObjectBase channelObject)
        {
            var part = FindPart(channelObject);

            // Set before any rejection, so the border becomes visible even when the move is
            // refused.
            channelObject.IsBorderVisible = true;

            // The date under the pointer becomes the new start or end date directly; handle drags
            // ignore DeltaX.
            var currentDate = _xTransformationService.GetDateByScreenX(X);

            if (!IsLessFirstBar(currentDate) && part != channelObject.BodyPart)
            {
                return;
            }

            if (part == channelObject.StartPointPart)
            {
                channelObject.StartDate = currentDate;
            }
            else if (part == channelObject.EndPointPart)
            {
                channelObject.EndDate = currentDate;
            }
            else if (part == channelObject.BodyPart)
            {
                MoveChannelObject(channelObject);
            }
        }

        /// <summary>
        /// Handle drags pass the pointer position to SetStartPoint/SetEndPoint together with the
        /// period service and the market's price decimal places. A body drag moves only StartPoint
        /// by the delta.
        /// </summary>
        private void VisitGannObject(GannObjectBase gannObject)
        {
            var part = FindPart(gannObject);
            var point = new System.Drawing.PointF((float) X, (float) Y);

            if (part == gannObject.StartPointPart)
            {
                gannObject.SetStartPoint(point, _xTransformationService, _periodService, _yTransformationService,
                    _modelTracker.Model.Market.PriceDecimalPlaces);
            }
            else if (part == gannObject.EndPointPart)
            {
                gannObject.SetEndPoint(point, _xTransformationService, _periodService, _yTransformationService, 
                    _modelTracker.Model.Market.PriceDecimalPlaces);
            }
            else if (part == gannObject.BodyPart)
            {
                MovePoint(gannObject.StartPoint);
            }
        }

        /// <summary>
        /// Unlike Fibonacci objects, a handle drag here shifts only that anchor by the delta
        /// instead of snapping it to the pointer; a body drag shifts both anchors.
        /// </summary>
        private void VisitVectorChartLine(VectorChartLine line)
        {
            var part = FindPart(line);
            if (part == line.StartPointPart)
            {
                MovePoint(line.StartPoint);
            }
            else if (part == line.EndPointPart)
            {
                MovePoint(line.EndPoint);
            }
            else if (part == line.BodyPart)
            {
                MovePoint(line.StartPoint);
                MovePoint(line.EndPoint);
            }
        }

        /// <summary>
        /// Both dates shift by DeltaX in screen space, and the move is applied only if the later of
        /// the two new dates still passes IsLessFirstBar; otherwise neither date changes, so the
        /// channel never moves half way. Example: if the end date would reach or pass the first bar
        /// date, both dates stay put.
        /// </summary>
        private void MoveChannelObject(ChannelObjectBase channelObject)
        {
            var tempEndDate = _xTransformationService
                .GetDateByScreenX(                
                    _xTransformationService.GetScreenXByDate(channelObject.EndDate) + DeltaX);

            var tempStartDate = _xTransformationService
                .GetDateByScreenX(_xTransformationService.GetScreenXByDate(channelObject.StartDate) + DeltaX);

            var tempMaxDate = tempStartDate > tempEndDate ? tempStartDate : tempEndDate;

            if (!IsLessFirstBar(tempMaxDate))
                return;

            channelObject.StartDate = tempStartDate;
            channelObject.EndDate = tempEndDate;
        }

        /// <summary>
        /// True only when the date is strictly earlier than _barService.GetFirstDate(); an equal
        /// date returns false.
        /// </summary>
        private bool IsLessFirstBar(DateTime date)
        {
            return _barService.GetFirstDate() > date;
        }

        /// <summary>
        /// The ChartPoint converts itself through both transformation services, so every delta move
        /// shares the same screen round trip.
        /// </summary>
        private void MovePoint(ChartPoint point)
        {
            point.Move(DeltaX, DeltaY, _xTransformationService, _yTransformationService);
        }

        /// <summary>
        /// The rotation handle rotates the shape and the body translates every chart point; any
        /// other part is ignored.
        /// </summary>
        private void MoveChartShape(ChartShapeBase chartShape, IChartObjectPart part)
        {
            if (part == chartShape.RotatingPointPart)
            {
                RotateChartShape(chartShape);
            }
            else if (part == chartShape.BodyPart)
            {
                foreach (var point in chartShape.ChartPoints)
                {
                    MovePoint(point);
                }
            }
        }

        /// <summary>
        /// A ScreenShape is built only when none exists and is stored on the shape for later calls.
        /// The rotation applied is the angle from the centre to the pointer minus the angle from
        /// the centre to the first screen point, so that first point turns toward the pointer.
        /// </summary>
        private void RotateChartShape(ChartShapeBase chartShape)
        {
            chartShape.ScreenShape = chartShape.ScreenShape ?? 
                new ScreenShape(chartShape, _xTransformationService, _yTransformationService);
            var center = chartShape.ScreenShape.GetCenter();
            var oldAngle = Geometry.GetAngle(center, chartShape.ScreenShape.Points.First());
            var newAngle = Geometry.GetAngle(center, new System.Drawing.PointF((float) X, (float) Y)) - oldAngle;
            chartShape.ScreenShape.Rotate(center, newAngle);
        }

        /// <summary>
        /// The point count is checked before any indexing, because the neighbour arithmetic below
        /// assumes exactly four points.
        /// </summary>
        private void VisitEllipseChartShape(ChartShapeBase ellipse)
        {
            if (ellipse.ChartPoints.Length != EllipseChartPointsCount)
            {
                throw new FormatException("Parameter 'ellipse' is invalid.");
            }

            var part = FindPart(ellipse);

            // Dragging point i shifts it by the delta, then the opposite point i+2 is recomputed
            // from points i, i+1 and i+3 through GetParallelogramFourthPoint. Example: i = 1 gives
            // next = 2, next2 = 3, next3 = 0, so point 3 is rebuilt from points 1, 2 and 0.
            for (var i = 0; i < ellipse.ChartPoints.Length; i++)
            {
                if (part != ellipse.ChartPointParts[i])
                {
                    continue;
                }

                MovePoint(ellipse.ChartPoints[i]);
                var screenShape = 
                    ellipse.ScreenShape ?? new ScreenShape(ellipse, _xTransformationService, _yTransformationService);
                var next = (i + 1) % ellipse.ChartPoints.Length;
                var next2 = (i + 2) % ellipse.ChartPoints.Length;
                var next3 = (i + 3) % ellipse.ChartPoints.Length;
                var point = Geometry.GetParallelogramFourthPoint(screenShape.Points[i], screenShape.Points[next],
                    screenShape.Points[next3]);
                ellipse.ChartPoints[next2].FromPointF(point, _xTransformationService, _yTransformationService);
                return;
            }

            // Reached only when no chart point handle was hit, so rotation and body moves go
            // through the shared shape logic.
            MoveChartShape(ellipse, part);
        }

        private void VisitParallelogramChartShape(ChartShapeBase parallelogram)
        {
            // Checked first because the index arithmetic in both helpers assumes eight points.
            if (parallelogram.ChartPoints.Length != ParallelogramChartPointsCount)
            {
                throw new FormatException("Parameter 'parallelogram' is invalid.");
            }

            var part = FindPart(parallelogram);

            for (var i = 0; i < parallelogram.ChartPoints.Length; i++)
            {
                if (part != parallelogram.ChartPointParts[i])
                {
                    continue;
                }

                MovePoint(parallelogram.ChartPoints[i]);
                var screenShape =
                    parallelogram.ScreenShape ??
                    new ScreenShape(parallelogram, _xTransformationService, _yTransformationService);

                // Even indexes are vertices and odd indexes are edge midpoints, and each needs a
                // different rebuild of the remaining points.
                if (i % 2 == 0)
                {
                    MoveParallelogramVertex(parallelogram, i, screenShape);
                }
                else
                {
                    MoveParallelogramEdge(parallelogram, i, screenShape);
                }

                return;
            }

            MoveChartShape(parallelogram, part);
        }

        /// <summary>
        /// firstMiddle is the odd index of the dragged midpoint, so previousMiddle = firstMiddle -
        /// 1 is never negative. The vector from the opposite midpoint (index + 4) to the dragged
        /// one is added to the opposite edge's corners to form the dragged edge's corners. Trace
        /// for firstMiddle = 1: opposite 5, point1 = point 6 + vector stored at 0, point2 = point 4
        /// + vector stored at 2, and midpoints 3 and 7 are recomputed.
        /// </summary>
        private void MoveParallelogramEdge(ChartShapeBase parallelogram, int firstMiddle, ScreenShape screenShape)
        {
            var opposite = (firstMiddle + 4) % parallelogram.ChartPoints.Length;
            var deltaX = screenShape.Points[firstMiddle].X - screenShape.Points[opposite].X;
            var deltaY = screenShape.Points[firstMiddle].Y - screenShape.Points[opposite].Y;

            var previousMiddle = (firstMiddle - 1);
            var nextMiddle = (firstMiddle + 1) % parallelogram.ChartPoints.Length;

            var lastMiddle = (firstMiddle + 3) % parallelogram.ChartPoints.Length;
            var fourthMiddle = (firstMiddle + 5) % parallelogram.ChartPoints.Length;
            var point1 = new System.Drawing.PointF(
                screenShape.Points[fourthMiddle].X + deltaX, 
                screenShape.Points[fourthMiddle].Y + deltaY);
            var point2 = new System.Drawing.PointF(
                screenShape.Points[lastMiddle].X + deltaX, 
                screenShape.Points[lastMiddle].Y + deltaY);
            var next = (firstMiddle + 2) % parallelogram.ChartPoints.Length;
            var next2 = (firstMiddle + 6) % parallelogram.ChartPoints.Length;
            // The side midpoints are recomputed from the new corners and the unchanged opposite
            // corners, so all odd points stay midpoints.
            var point3 = Geometry.GetCenter(new[] {point2, screenShape.Points[lastMiddle]});
            var point4 = Geometry.GetCenter(new[] {point1, screenShape.Points[fourthMiddle]});

            parallelogram.ChartPoints[previousMiddle].FromPointF(point1, _xTransformationService, _yTransformationService);
            parallelogram.ChartPoints[nextMiddle].FromPointF(point2, _xTransformationService, _yTransformationService);
            parallelogram.ChartPoints[next].FromPointF(point3, _xTransformationService, _yTransformationService);
            parallelogram.ChartPoints[next2].FromPointF(point4, _xTransformationService, _yTransformationService);
        }

        /// <summary>
        /// first is the even index of the dragged vertex. The opposite vertex (first + 4) is
        /// rebuilt from first, first + 2 and first + 6, and then all four midpoints are rebuilt
        /// from the vertices. Trace for first = 0: vertex 4 is rebuilt from 0, 2 and 6, and
        /// midpoints 1, 3, 5 and 7 come from the pairs (0,2), (2,4), (4,6) and (6,0).
        /// </summary>
        private void MoveParallelogramVertex(ChartShapeBase parallelogram, int first, ScreenShape screenShape)
        {
            var next = (first + 2) % parallelogram.ChartPoints.Length;
            var next2 = (first + 4) % parallelogram.ChartPoints.Length;
            var next3 = (first + 6) % parallelogram.ChartPoints.Length;

            var point1 = Geometry.GetParallelogramFourthPoint(screenShape.Points[first], screenShape.Points[next],
                screenShape.Points[next3]);
            var point2 = Geometry.GetCenter(new[] { screenShape.Points[first], screenShape.Points[next] });
            var point3 = Geometry.GetCenter(new[] { screenShape.Points[next], point1 });
            var point4 = Geometry.GetCenter(new[] { point1, screenShape.Points[next3] });
            var point5 = Geometry.GetCenter(new[] { screenShape.Points[next3], screenShape.Points[first] });

            parallelogram.ChartPoints[next2].FromPointF(point1, _xTransformationService, _yTransformationService);
            // These +1 indexes need no modulo because the largest even index is 6, giving 7.
            parallelogram.ChartPoints[first + 1].FromPointF(point2, _xTransformationService, _yTransformationService);
            parallelogram.ChartPoints[next + 1].FromPointF(point3, _xTransformationService, _yTransformationService);
            parallelogram.ChartPoints[next2 + 1].FromPointF(point4, _xTransformationService, _yTransformationService);
            parallelogram.ChartPoints[next3 + 1].FromPointF(point5, _xTransformationService, _yTransformationService);
        }

        public override void VisitHorizontalLine(HorizontalLine line)
        {
            // Only the vertical delta matters for a horizontal line. Y is truncated to int before
            // conversion back to a value, as in VisitSymbol.
            var y = (double)_yTransformationService.GetYByValue(line.Value);
            y += DeltaY;

            line.Value = _yTransformationService.GetValueByY((int) y);
        }

        public override void VisitVerticalLine(VerticalLine line)
        {
            // Returns early on a zero horizontal delta, so a purely vertical drag never rewrites
            // Date through the screen round trip.
            if (Geometry.IsZero(DeltaX))
            {
                return;
            }

            double x = _xTransformationService.GetScreenXByDate(line.Date);
            x += DeltaX;
            line.Date = _xTransformationService.GetDateByScreenX(x);
        }

        /// <summary>
        /// Dragging a vertex moves only that point by the delta, and no other point is adjusted;
        /// otherwise rotation or body handling applies.
        /// </summary>
        public override void VisitTriangle(Triangle triangle)
        {
            var part = FindPart(triangle);
            for (var i = 0; i < triangle.ChartPoints.Length; i++)
            {
                if (part == triangle.ChartPointParts[i])
                {
                    MovePoint(triangle.ChartPoints[i]);
                    return;
                }
            }

            MoveChartShape(triangle, part);
        }

        public override void VisitParallelogram(Parallelogram parallelogram)
        {
            VisitParallelogramChartShape(parallelogram);
        }

        public override void VisitEllipse(Ellipse ellipse)
        {
            VisitEllipseChartShape(ellipse);
        }

        public override void VisitTrendLine(TrendLine trenLine)
        {
            VisitVectorChartLine(trenLine);
        }

        public override void VisitTrendLineByAngle(TrendLineByAngle line)
        {
            // The horizontal reference line is shown for any part other than the body, including
            // when no part was hit.
            if (FindPart(line) != line.BodyPart)
            {
                line.IsHorizontalLineVisible = true;
            }

            VisitVectorChartLine(line);
        }

        public override void VisitRegressionLine(RegressionLine line)
        {
            VisitChannelObject(line);
        }

        public override void VisitGannLine(GannLine line)
        {
            VisitGannObject(line);
        }

        public override void VisitGannFan(GannFan fan)
        {
            VisitGannObject(fan);
        }

        public override void VisitGannGrid(GannGrid grid)
        {
            VisitGannObject(grid);
        }

        public override void VisitFibonacciRetracement(FibonacciRetracement retracement)
        {
            VisitFibonacciObject(retracement);
        }

        public override void VisitFibonacciFan(FibonacciFan fan)
        {
            VisitFibonacciObject(fan);
        }

        public override void VisitFibonacciTimeExtension(FibonacciTimeExtension extension)
        {
            VisitFibonacciObject(extension);
        }

        public override void VisitFibonacciArc(FibonacciArc arc)
        {
            VisitFibonacciObject(arc);
        }

        public override void VisitFibonacciChannel(FibonacciChannel channel)
        {
            // Dragging the third point sets the width instead of moving an anchor: the pointer is
            // projected perpendicularly onto the auxiliary line, and the distance from the major
            // line's centre becomes the width. The sign is negative when the normalized angle
            // relative to the major line is below π, and positive otherwise.
            if (FindPart(channel) == channel.ThirdPointPart)
            {
                var line = channel.GetAuxiliaryLine(_xTransformationService, _yTransformationService); 
                var point = line.PerpendicularIntersection(new System.Drawing.PointF((float)X, (float)Y));
                line = channel.GetMajorLine(_xTransformationService, _yTransformationService);
                var angle = Geometry.NormalizeAngle(Geometry.GetAngle(line.Center, point) - line.Angle);

                var width = Geometry.GetDistance(point, line.Center) * (angle < Math.PI ? -1.0 : 1.0);
                channel.SetWidth(width, _xTransformationService, _yTransformationService);
                return;
            }

            // For every other part the width is read before the anchors move and restored
            // afterwards, so dragging the channel keeps its width on screen.
            var oldWidth = channel.GetWidth(_xTransformationService, _yTransformationService);

            VisitFibonacciObject(channel);

            channel.SetWidth(oldWidth, _xTransformationService, _yTransformationService);
        }

        public override void VisitFibonacciExpansion(FibonacciExpansion expansion)
        {
            // All three anchors are converted to screen points up front, so each Correct helper
            // can compare the dragged position with the other two.
            var part = FindPart(expansion);
            var firstPoint = expansion.FirstPoint.ToPoint(
                _xTransformationService, _yTransformationService);
            var secondPoint = expansion.SecondPoint.ToPoint(
                _xTransformationService, _yTransformationService);
            var thirdPoint = expansion.ThirdPoint.ToPoint(
                _xTransformationService, _yTransformationService);
            var point = new System.Drawing.PointF((float)X, (float)Y);

            if (part == expansion.FirstPointPart)
            {
                CorrectFibonacciExpansionFirstPoint(expansion, point, secondPoint, thirdPoint);
                return;
            }

            if (part == expansion.SecondPointPart)
            {
                CorrectFibonacciExtensionSecondPoint(expansion, firstPoint, point, thirdPoint);
                return;
            }

            if (part == expansion.ThirdPointPart)
            {
                CorrectFibonacciExpansionThirdPoint(expansion, firstPoint, secondPoint, point);
                return;
            }

            // Only a body hit moves all three anchors by the delta; any other part, including
            // none, leaves the expansion unchanged.
            if (part != expansion.BodyPart)
            {
                return;
            }
            MovePoint(expansion.FirstPoint);
            MovePoint(expansion.SecondPoint);
            MovePoint(expansion.ThirdPoint);
        }

        public override void VisitStandardDeviationChannel(StandardDeviationChannel channel)
        {
            VisitChannelObject(channel);
        }

        public override void VisitStandardErrorChannel(StandardErrorChannel channel)
        {
            VisitChannelObject(channel);
        }

        public override void VisitRaffRegressionChannel(RaffRegressionChannel channel)
        {
            VisitChannelObject(channel);
        }

        public override void VisitEquidistantChannel(EquidistantChannel channel)
        {
            var part = FindPart(channel);
            // Dragging the parallel line adds the delta to both components of the screen distance
            // between the lines.
            if (part == channel.ParallelLinePart)
            {
                var size = channel.GetDistance(_xTransformationService, _yTransformationService);
                channel.SetDistance(
                    new SizeF((float)(size.Width + DeltaX), (float)(size.Height + DeltaY)),
                    _xTransformationService,
                    _yTransformationService);
                return;
            }
            // For other parts the distance is saved, the base line is moved as a vector line, and
            // the distance is restored, so the parallel line follows unchanged.
            var distance = channel.GetDistance(_xTransformationService, _yTransformationService);
            VisitVectorChartLine(channel);
            channel.SetDistance(distance, _xTransformationService, _yTransformationService);
        }

        public override void VisitAndrewsPitchfork(AndrewsPitchfork pitchfork)
        {
            // Each handle shifts only its own anchor by the delta, and a body drag shifts all
            // three.
            var part = FindPart(pitchfork);
            if (part == pitchfork.FirstPointPart)
            {
                MovePoint(pitchfork.FirstPoint);
            }
            else if (part == pitchfork.SecondPointPart)
            {
                MovePoint(pitchfork.SecondPoint);
            }
            else if (part == pitchfork.ThirdPointPart)
            {
                MovePoint(pitchfork.ThirdPoint);
            }
            else if (part == pitchfork.BodyPart)
            {
                MovePoint(pitchfork.FirstPoint);
                MovePoint(pitchfork.SecondPoint);
                MovePoint(pitchfork.ThirdPoint);
            }
        }

        public override void VisitKnockoutLevelBalloon(KnockoutLevelBalloon balloon)
        {
            MoveInScreen(balloon);
        }

        public override void VisitComment(Comment comment)
        {
            // The centre is computed once and used by both the rotate and move branches.
            var part = FindPart(comment);
            var center = comment.GetCenter(
                _xTransformationService, _yTransformationService, _templateService);

            if (part == comment.RotatingPointPart)
            {
                // The angle from the centre to the pointer is offset by π/2 to give the comment's
                // Angle.
                comment.Angle = (float)Geometry.GetAngle(center, Point.ToDrawingF()) + (float)(Math.PI / 2);
            }
            else if (part == comment.ResizePointPart)
            {
                // The deltas are truncated to int and added to the size, and the result is applied
                // only when both sides stay positive. Example: width 10 with DeltaX -12 gives -2,
                // so the whole resize is skipped even if the height would be valid.
                var height = comment.Size.Height + (int)DeltaY;
                var width = comment.Size.Width + (int) DeltaX;
                if (width > 0 && height > 0)
                {
                    comment.Size = new System.Drawing.Size(width, height);
                }
            }
            else if (part == comment.BodyPart)
            {
                // A body drag shifts the computed centre by the delta, and SetCenter then converts
                // it back through both transformations and the template service.
                center.X += (float)DeltaX;
                center.Y += (float)DeltaY;
                comment.SetCenter(center, _xTransformationService, _yTransformationService, _templateService);
            }
        }
    }
}
