using System;
using System.Drawing;
using IxneDor.Computation;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;

namespace SolnoTix.Charts.ChartObjects.Visitors.Helpers
{
    /// <summary>
    /// Segment between two screen points. K, B and the intersection methods treat it as the
    /// infinite line y = K*x + B.
    /// </summary>
    public class Line
    {
        public float Dx
        {
            get { return X2 - X1; }
        }

        public float Dy
        {
            get { return Y2 - Y1; }
        }

        public PointF Point1 { get; set; }

        public PointF Point2 { get; set; }

        public float X1
        {
            get { return Point1.X; }
        }

        public float X2
        {
            get { return Point2.X; }
        }

        public float Y1
        {
            get { return Point1.Y; }
        }

        public float Y2
        {
            get { return Point2.Y; }
        }

        /// <summary>
        /// The slope is Infinity or NaN when the line is vertical, because of double division by
        /// zero, so callers check IsParallelY first.
        /// </summary>
        public double K
        {
            get { return GetK(); }
        }

        /// <summary>
        /// Intercept at x = 0. Example: (0,10)-(10,30) gives K = 2 and B = 10.
        /// </summary>
        public double B
        {
            get { return GetB(); }
        }

        public double Angle
        {
            get
            {
                return Geometry.GetAngle(Point1, Point2);
            }

            set
            {
                Point2 = Geometry.SetAngle(Point1, Point2, value);
            }
        }

        public double Length
        {
            get { return Geometry.GetDistance(Point1, Point2); }
        }

        public PointF Center
        {
            get { return Geometry.GetCenter(Point1, Point2); }
        }

        public Line(PointF point1, PointF point2)
        {
            Point1 = point1;
            Point2 = point2;
        }

        public Line(float x1, float y1, float x2, float y2)
            : this(new PointF(x1, y1), new PointF(x2, y2))
        {
        }

        /// <summary>
        /// Puts the leftmost point first. Equal X leaves the order as it is.
        /// </summary>
        public void SortByX()
        {
            if (Point1.X > Point2.X)
            {
                var tempP = Point1;
                Point1 = Point2;
                Point2 = tempP;
            }
        }

        /// <summary>
        /// Calculates distance from line.
        /// </summary>
        /// <param name="point">
        /// The point.
        /// </param>
        /// <returns>Distance in pixels.</returns>
        public double DistanceFromLine(PointF point)
        {
            return Geometry.DistanceFromLine(Point1, Point2, point);
        }

        /// <summary>
        /// Checks if point lies within the bounds of the segment.
        /// </summary>
        /// <param name="point">
        /// The point.
        /// </param>
        /// <returns>
        /// True if point lies within the bounds of the segment.
        /// </returns>
        public bool IsPointOnSegment(PointF point)
        {
            // Bounding-box test with endpoints included. For a point already on the line, this is
            // the same as lying between the endpoints.
            var minY = Math.Min(Y1, Y2);
            var maxY = Math.Max(Y1, Y2);
            var minX = Math.Min(X1, X2);
            var maxX = Math.Max(X1, X2);

            return (point.Y >= minY) && (point.Y <= maxY) &&
                    (point.X >= minX) && (point.X <= maxX);
        }
        
        /// <summary>
        /// Gets perpendicular intersection point to the line.
        /// </summary>
        /// <param name="point">
        /// The point.
        /// </param>
        /// <returns>
        /// Perpendicular intersection point of the provided point to current line.
        /// </returns>
        public PointF PerpendicularIntersection(PointF point)
        {
            var length = Math.Sqrt(((X2 - X1)*(X2 - X1)) + ((Y2 - Y1)*(Y2 - Y1)));
            var length2 = Math.Sqrt((point.X - X1)*(point.X - X1) + (point.Y - Y1)*(point.Y - Y1));
            var h = DistanceFromLine(point);
            // pp is the distance from Point1 to the foot of the perpendicular, by Pythagoras with
            // hypotenuse length2 and height h.
            var pp = Math.Sqrt(length2 * length2 - h * h);

            var angleDiff = Geometry.NormalizeAngle(Geometry.GetAngle(Point1, point) - Angle);
            // Negative when the point lies behind Point1, meaning its direction differs from the
            // line's by between 90 and 270 degrees.
            var side = (angleDiff > Math.PI / 2 && angleDiff < Math.PI * 3 / 2) ? -1 : 1;

            return Geometry.GetPointOnLine(Point1, Point2, side * pp - length);
        }

        /// <summary>
        /// Gets the line intersection with specified line.
        /// </summary>
        /// <param name="line">
        /// The line.
        /// </param>
        /// <returns>
        /// Line intersection point or NULL ifi there is no intersection.
        /// </returns>
        public PointF? LineIntersection(Line line)
        {
            // Two vertical lines give null even when they coincide.
            if (IsParallelY() && line.IsParallelY())
            {
                return null;
            }

            var point = default(PointF);
            if (IsParallelY())
            {
                point.X = X1;
                point.Y = (float)(line.K * point.X + line.B);
                return point;
            }

            if (line.IsParallelY())
            {
                point.X = line.X1;
                point.Y = (float)(K * point.X + B);
                return point;
            }

            // Non-vertical lines whose slopes differ by less than Epsilon are treated as parallel.
            if (Math.Abs(K - line.K) < Geometry.Epsilon)
            {
                return null;
            }

            // Solves K1*x + B1 = K2*x + B2. Example: y = x and y = -x + 4 meet at (2,2).
            point.X = (float)((B - line.B) / (line.K - K));
            point.Y = (float)((line.K * B - K * line.B) / (line.K - K));

            return point;
        }

        /// <summary>
        /// Calculates distance from segment.
        /// </summary>
        /// <param name="point">
        /// The point.
        /// </param>
        /// <returns>Distance in pixels.</returns>
        public double DistanceFromSegment(PointF point)
        {
            // Uses the distance to the perpendicular foot when the foot lies on the segment, and
            // otherwise the distance to the nearer endpoint.
            var intersection = PerpendicularIntersection(point);
            if (IsPointOnSegment(intersection))
            {
                return Geometry.GetDistance(point, intersection);
            }

            return Math.Min(Geometry.GetDistance(Point1, point), Geometry.GetDistance(Point2, point));
        }

        /// <summary>
        /// Calculates interseption of the line with X = <paramref name="x"/>.
        /// </summary>
        /// <param name="x">
        /// The X value.
        /// </param>
        /// <returns>
        /// Null if not exists.
        /// </returns>
        public PointF? XInterseption(int x)
        {
            // A vertical line gives null, even when x equals X1.
            if (IsParallelY())
            {
                return null;
            }

            var xInt = x;
            var yInt = K * x + B;

            return new PointF(xInt, (float)yInt);
        }

        /// <summary>
        /// Calculates interseption of the line with Y = <paramref name="y"/>.
        /// </summary>
        /// <param name="y">
        /// The Y value.
        /// </param>
        /// <returns>
        /// Null if not exists.
        /// </returns>
        public PointF? YInterseption(int y)
        {
            // A horizontal line gives null, even when y lies on it.
            if (IsParallelX())
            {
                return null;
            }

            if (IsParallelY())
            {
                return new PointF(X1, y);
            }

            // A slope below 1e-6 that passed the horizontal test returns X1 rather than dividing
            // by a tiny K.
            if (Math.Abs(K) < 1e-6)
            {
                return new PointF(X1, y);
            }

            // Example: K = 2, B = 10, y = 30 gives x = 10.
            var xInt = ((y - B) / K);
            var yInt = y;

            return new PointF((float)xInt, yInt);
        }

        /// <summary>
        /// Checks if specified line is parallel to X axis.
        /// </summary>
        /// <returns>
        /// True if line is parallel to X axis.
        /// </returns>
        public bool IsParallelX()
        {
            return Math.Abs(Y1 - Y2)  < Geometry.Epsilon;
        }

        public bool IsParallelY()
        {
            return Math.Abs(X1 - X2) < Geometry.Epsilon;
        }

        /// <summary>
        /// One degree and one pixel.
        /// </summary>
        public const double MinDifferenceAngle = (Math.PI / 180);
        public const double MinDifferenceDistance = 1;

        /// <summary>
        /// Compares direction angles, so the same line with its endpoints swapped differs by about
        /// pi and fails. IsParallel tests both directions.
        /// </summary>
        public bool IsCollinear(Line line)
        {
            return Math.Abs(Geometry.GetAngle(Point1, Point2) - Geometry.GetAngle(line.Point1, line.Point2)) < MinDifferenceAngle;
        }

        public bool IsParallel(Line line)
        {
            return IsCollinear(line) || IsCollinear(new Line(line.Point2, line.Point1));
        }

        /// <summary>
        /// Equal when the other line's Point1 lies within one pixel of this infinite line and the
        /// directions match within a degree, in either orientation.
        /// </summary>
        public bool IsEqual(Line line)
        {
            return DistanceFromLine(line.Point1) < MinDifferenceDistance && IsParallel(line);
        }

        private double GetK()
        {
            double dxx = X2 - X1;
            return (Y2 - Y1)/dxx;
        }

        private double GetB()
        {
            return Y1 - (X1 * K);
        }
    }
}
