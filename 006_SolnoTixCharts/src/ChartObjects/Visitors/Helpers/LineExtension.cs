/*
 * Turns a chart line into screen pixels and stretches it to the edges of the drawing area. ToLine
 * maps both ends through the transformation services and truncates them to whole pixels. It then
 * calls Extend with the area size. Extend saves that size in static fields, which the private
 * point checks read, and it intersects the line with the four borders. The crossings inside the
 * area become the border points, and one or both ends are moved onto them as the extension mode
 * requests.
 */
using System.Drawing;
using System.Linq;
using IxneDor.Computation;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using IxneDor.Helpers;
using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Visitors.Helpers
{
    public static class LineExtension
    {
        /// <summary>
        /// Width from the latest Extend call, shared by all callers and read by IsPointValid and
        /// IsPointInsideScreen.
        /// </summary>
        private static int _maxX;

        private static int _maxY;

        public static Line ToLine(
            VectorChartLine line, 
            LineExtendings extending,
            IXTransformationService xTransformationService,
            IYTransformationService yTransformationService,
            ISizeService sizeService)
        {
            // Truncation drops the fraction toward zero, so 10.7 becomes 10 and -0.5 becomes 0.
            var result = new Line(Point.Truncate(line.StartPoint
                                       .ToPoint(xTransformationService, yTransformationService)),
                                  Point.Truncate(line.EndPoint
                                      .ToPoint(xTransformationService, yTransformationService)));
            Extend(result, extending, sizeService.GetWidth(), sizeService.GetHeight());
            return result;
        }

        public static void Extend(this Line line, LineExtendings extending, int maxX, int maxY)
        {
            // PointF.IsEmpty is true only at (0, 0), so a line whose second end sits at the origin
            // is left unchanged.
            if (line.Point2.IsEmpty)
            {
                return;
            }

            if (extending == LineExtendings.None)
            {
                return;
            }

            // These have to be set before ExtendingLine and GetExtendedPoint run, because their
            // point checks compare against these fields.
            _maxX = maxX;
            _maxY = maxY;

            // y0 and yMax are the crossings with the top (y = 0) and bottom borders, and x0 and
            // xMax those with the left and right borders. Each is null when the line runs parallel
            // to that border.
            var y0 = line.YInterseption(0);
            var yMax = line.YInterseption(maxY);
            var x0 = line.XInterseption(0);
            var xMax = line.XInterseption(maxX);

            // The left top is 0, 0. 
            // So point with Y = 0 is top, not bottom.
            var extendedLine = ExtendingLine(y0, yMax, x0, xMax);
            if (extendedLine == null)
            {
                // Line is out of scope.
                return;
            }

            // leftPoint is the end with the smaller X. When both X values are equal, Point2 is
            // taken as the left end.
            var minToMaxOrder = line.Point1.X < line.Point2.X;
            var leftPoint = minToMaxOrder ? line.Point1 : line.Point2;
            var rightPoint = (!minToMaxOrder) ? line.Point1 : line.Point2;

            switch (extending)
            {
                // Unknown modes leave the line untouched.
                default:
                    return;
                case LineExtendings.None:

                    return;

                case LineExtendings.Left:

                    // After Left or Right, Point1 is always the left side and Point2 the right.
                    // LeftRight takes the two border points in the order ExtendingLine found them.
                    line.Point1 = GetExtendedPoint(leftPoint, rightPoint, extendedLine.Point1, extendedLine.Point2);
                    line.Point2 = rightPoint;

                    break;

                case LineExtendings.Right:

                    line.Point1 = leftPoint;
                    line.Point2 = GetExtendedPoint(rightPoint, leftPoint, extendedLine.Point1, extendedLine.Point2);

                    break;

                case LineExtendings.LeftRight:

                    line.Point1 = extendedLine.Point1;
                    line.Point2 = extendedLine.Point2;

                    break;
            }
        }

        /// <summary>
        /// Chooses which border crossing replaces extendingPoint, using mainPoint (the end that
        /// stays) to tell the direction. Example: y = x in a 100×100 area gives crossings (0,0) and
        /// (100,100). With mainPoint (50,50) and extendingPoint (20,20), both inside, (20,20) lies
        /// in the box from (50,50) to (0,0), so (0,0) is returned. If neither end is inside, the
        /// extending point is kept unless it lies between crossing one and mainPoint.
        /// </summary>
        private static PointF GetExtendedPoint(PointF extendingPoint, PointF mainPoint, PointF interceptionPoint1, PointF interceptionPoint2)
        {
            if (IsPointInsideScreen(extendingPoint) && IsPointInsideScreen(mainPoint))
            {
                if (!new Line(mainPoint, interceptionPoint1).IsPointOnSegment(extendingPoint))
                {
                    return interceptionPoint2;
                }
                    
                return interceptionPoint1;
            }

            if (IsPointInsideScreen(extendingPoint) && (!IsPointInsideScreen(mainPoint)))
            {
                if (!new Line(mainPoint, extendingPoint).IsPointOnSegment(interceptionPoint1))
                {
                    return interceptionPoint1;
                }
                    
                return interceptionPoint2;
            }

            if ((!IsPointInsideScreen(extendingPoint)) && IsPointInsideScreen(mainPoint))
            {
                if (!new Line(mainPoint, extendingPoint).IsPointOnSegment(interceptionPoint1))
                {
                    return interceptionPoint2;
                }
                
                return interceptionPoint1;
            }

            if (new Line(interceptionPoint1, mainPoint).IsPointOnSegment(extendingPoint))
            {
                if (!new Line(interceptionPoint1, mainPoint).IsPointOnSegment(interceptionPoint2))
                {
                    return interceptionPoint2;
                }

                return interceptionPoint1;
            }
            
            return extendingPoint;
        }

        /// <summary>
        /// Gets extended line.
        /// </summary>
        /// <param name="points">
        /// Points as interseption by bounds of the area of the extended line.
        /// </param>
        /// <returns>
        /// Null if the line is outside of bounds.
        /// </returns>
        private static Line ExtendingLine(params PointF?[] points)
        {
            // Drops nulls and points beyond the area, where border points still count as inside.
            // Exactly two survivors form the line at once.
            var pts = points
                .Where(IsPointValid)
                .Cast<PointF>()
                .ToList();

            if (pts.Count() == 2)
            {
                return new Line(pts[0], pts[1]);
            }
            
            var validPoints = new System.Collections.Generic.List<PointF>();

            // A line through a corner yields that corner twice. A point is kept only if no kept
            // point shares its X or its Y within Epsilon. Example: y = x in 100×100 gives (0,0)
            // twice and (100,100) twice, which reduces to two points. Any count other than two
            // returns null.
            foreach (var point in pts)
            {
                if (!validPoints.Any(p => System.Math.Abs(point.X - p.X) < Geometry.Epsilon || System.Math.Abs(point.Y - p.Y) < Geometry.Epsilon))
                {
                    validPoints.Add(point);    
                }
            }

            if (validPoints.Count() == 2)
            {
                return new Line(validPoints[0], validPoints[1]);
            }

            return null;
        }

        private static bool IsPointValid(PointF? point)
        {
            if (point == null)
            {
                return false;
            }

            var p = point.Value;

            if (p.X < 0 || p.X > _maxX) return false;
            if (p.Y < 0 || p.Y > _maxY) return false;

            return true;
        }

        private static bool IsPointInsideScreen(PointF point)
        {
            // Unlike IsPointValid, this test is strict: a point lying on a border counts as
            // outside.
            if (point.X <= 0 || point.X >= _maxX) return false;
            if (point.Y <= 0 || point.Y >= _maxY) return false;

            return true;
        }
    }
}
