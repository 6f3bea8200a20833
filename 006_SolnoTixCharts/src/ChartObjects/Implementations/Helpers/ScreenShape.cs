/*
 * Keeps a screen-space copy of a chart shape's points so they can become GDI+ paths and regions,
 * be rotated, and be written back. The constructor projects every ChartPoint of the owner into
 * pixels. Rotate then edits that array in place, and ApplyToChartShape converts it back into the
 * same ChartPoint objects by index and detaches itself from the owner. ToPath gives a closed
 * polygon, while ToEllipsePath treats exactly four points as corners and fits a closed curve
 * through them from Bezier segments.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using IxneDor.Computation;
using SolnoTix.Charts.ChartObjects.Visitors.Helpers;
using SolnoTix.Charts.Interfaces;

namespace SolnoTix.Charts.ChartObjects.Implementations.Helpers
{
    public class ScreenShape
    {
        /// <summary>
        /// Used only by ApplyToChartShape, which writes into the owner's points and clears its
        /// ScreenShape.
        /// </summary>
        private readonly ChartShapeBase _owner;

        public PointF[] Points
        {
            get;
            private set;
        }

        public ScreenShape(ChartShapeBase owner, IXTransformationService xTransformationService, IYTransformationService yTransformationService)
        {
            Points = owner.ChartPoints.Select(chartPoint => CreatePoint(xTransformationService, yTransformationService, chartPoint)).ToArray();
            _owner = owner;
        }

        public GraphicsPath ToPath()
        {
            var path = new GraphicsPath();

            // With no points an empty path is returned, so ToRegion still gets a valid path.
            if (Points.Length == 0)
            {
                return path;
            }

            path.StartFigure();

            for (int i = 0; i < Points.Length - 1; i++)
            {
                path.AddLine(Points[i], Points[i + 1]);
            }

            // Closing adds the edge from the last point back to the first: four points give three
            // lines from the loop plus one closing edge.
            path.CloseFigure();

            return path;
        }

        public GraphicsPath ToEllipsePath()
        {
            // The curve is built from four corners A, B, C, D taken in order, so any other count
            // is rejected.
            if (Points.Length != 4)
            {
                throw new System.InvalidOperationException();
            }

            var pointA = Point.Truncate(Points[0]);
            var pointB = Point.Truncate(Points[1]);
            var pointC = Point.Truncate(Points[2]);
            var pointD = Point.Truncate(Points[3]);

            var lineAC = new Line(pointA, pointC);
            var lineBD = new Line(pointB, pointD);

            // The diagonals AC and BD are intersected to find the center; corners (0,0), (10,0),
            // (10,10), (0,10) give (5,5).
            var center = lineAC.LineIntersection(lineBD);

            var path = new GraphicsPath();
            // When no intersection comes back, the result is an empty path rather than an
            // exception.
            if (center == null)
            {
                return path;
            }

            var truncateCenter = Point.Truncate(center.Value);

            // Each call pairs the center with two adjacent corners; the four results drive the
            // control points of the four curve segments below.
            var pointAA = Geometry.GetParallelogramFourthPoint(truncateCenter, pointA, pointB);
            var pointBB = Geometry.GetParallelogramFourthPoint(truncateCenter, pointB, pointC);
            var pointCC = Geometry.GetParallelogramFourthPoint(truncateCenter, pointC, pointD);
            var pointDD = Geometry.GetParallelogramFourthPoint(truncateCenter, pointD, pointA);

            var pointBezierFromA = Geometry.GetEllipseBezierPoint(pointA, pointAA);
            var pointBezierFromB = Geometry.GetEllipseBezierPoint(pointB, pointAA);
            var pointBezierFromBB = Geometry.GetEllipseBezierPoint(pointB, pointBB);
            var pointBezierFromC = Geometry.GetEllipseBezierPoint(pointC, pointBB);
            var pointBezierFromCC = Geometry.GetEllipseBezierPoint(pointC, pointCC);
            var pointBezierFromD = Geometry.GetEllipseBezierPoint(pointD, pointCC);
            var pointBezierFromDD = Geometry.GetEllipseBezierPoint(pointD, pointDD);
            var pointBezierFromA2 = Geometry.GetEllipseBezierPoint(pointA, pointDD);

            // Four cubic segments run A to B, B to C, C to D and D back to A. Each has two control
            // points derived from the same parallelogram point, with all coordinates truncated to
            // whole pixels.
            path.StartFigure();
            path.AddBeziers(new[] { Point.Truncate(pointA), Point.Truncate(pointBezierFromA), Point.Truncate(pointBezierFromB), Point.Truncate(pointB) });
            path.AddBeziers(new[] { Point.Truncate(pointB), Point.Truncate(pointBezierFromBB), Point.Truncate(pointBezierFromC), Point.Truncate(pointC) });
            path.AddBeziers(new[] { Point.Truncate(pointC), Point.Truncate(pointBezierFromCC), Point.Truncate(pointBezierFromD), Point.Truncate(pointD) });
            path.AddBeziers(new[] { Point.Truncate(pointD), Point.Truncate(pointBezierFromDD), Point.Truncate(pointBezierFromA2), Point.Truncate(pointA) });
            path.CloseFigure();

            return path;
        }

        public Region ToRegion()
        {
            return new Region(ToPath());
        }

        public Region ToEllipseRegion()
        {
            return new Region(ToEllipsePath());
        }

        public PointF GetCenter()
        {
            return Geometry.GetCenter(Points);
        }

        /// <summary>
        /// Mutates Points in place; call ApplyToChartShape afterwards to carry the rotation into
        /// chart coordinates.
        /// </summary>
        public void Rotate(PointF rotor, double delta)
        {
            for (int i = 0; i < Points.Length; i++)
            {
                Points[i] = Geometry.RotateToAngle(rotor, Points[i], delta);
            }
        }

        public PointF GetRotatingPoint()
        {
            // Derived from the center and the first point, so it moves with the first point as the
            // shape rotates.
            return Geometry.GetPointOnLine(GetCenter(), Points.First());
        }

        public void ApplyToChartShape(IXTransformationService xTransformationService, IYTransformationService yTransformationService)
        {
            // Points must still match the owner's ChartPoints in length and order, as they did
            // when the constructor projected them, because the two arrays are paired by index.
            for (int i = 0; i < _owner.ChartPoints.Length; i++)
            {
                _owner.ChartPoints[i].FromPointF(Points[i], xTransformationService, yTransformationService);
            }

            _owner.ScreenShape = null;
        }

        private static PointF CreatePoint(IXTransformationService xTransformationService, IYTransformationService yTransformationService, ChartPoint chartPoint)
        {
            return new PointF(xTransformationService.GetScreenXByDate(chartPoint.Date), (float)yTransformationService.GetYByValue(chartPoint.Value));
        }
    }
}
