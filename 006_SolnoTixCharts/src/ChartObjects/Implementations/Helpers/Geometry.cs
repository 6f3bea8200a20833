using System;
using System.Drawing;
using System.Linq;
using SolnoTix.Charts.ChartObjects.Visitors.Helpers;

namespace SolnoTix.Charts.ChartObjects.Implementations.Helpers
{
    /// <summary>
    /// Screen-space geometry helpers shared by the drawing handlers. All angles are in radians and
    /// all coordinates are in screen pixels.
    /// </summary>
    public static class Geometry
    {
        // by default point of second control is 50 pixels away from target point
        private const int RotatePointDistance = 50;

        /// <summary>
        /// Tolerance below which two screen values (coordinates, slopes) count as equal.
        /// </summary>
        public const double Epsilon = 0.000001;

        /// <summary>
        /// A right angle (PI / 2) in radians.
        /// </summary>
        public const double PiPerTwo = Math.PI / 2;

        /// <summary>
        /// True when the value is within <see cref="Epsilon"/> of zero.
        /// </summary>
        public static bool IsZero(double value)
        {
            return Math.Abs(value) < Epsilon;
        }

        /// <summary>
        /// Returns the candidate nearest to start. A tie keeps the earlier point, because only a
        /// strictly smaller distance replaces the current best.
        /// </summary>
        public static PointF GetClosestPoint(this PointF start, params PointF[] points)
        {
            // With no candidates there is no answer to return, so the method throws instead of
            // returning a default point.
            if (points.Length == 0)
            {
                throw new ArgumentException("Empty point collection can't be used");
            }

            PointF closest = points[0];
            // Squared distances are enough for comparing, so no square root is taken.
            double minDistanceSquare = start.GetDistanceSquare(points[0]);

            foreach (PointF point in points.Skip(1))
            {
                double distanceSquare = start.GetDistanceSquare(point);
                if (distanceSquare < minDistanceSquare)
                {
                    minDistanceSquare = distanceSquare;
                    closest = point;
                }
            }

            return closest;
        }

        /// <param name="benchmark">The point which is assumed to be at the center of our local cartesian system</param>
        /// <param name="target">A point used to calculate the angle</param>
        /// <returns>Angle in radians</returns>
        public static double GetAngle(PointF benchmark, PointF target)
        {
            float dx = target.X - benchmark.X;
            float dy = target.Y - benchmark.Y;

            // A vertical line would divide by zero in Atan. When dx and dy are both zero, the
            // result is -PI/2.
            if (dx == 0)
            {
                return dy > 0 ? Math.PI/2 : -Math.PI/2;
            }

            // Atan only covers -PI/2..PI/2, so the left half-plane is shifted by PI below. For
            // example, dx=-1, dy=1 gives -PI/4+PI = 3PI/4.
            double initAngle = Math.Atan(dy/dx);
            if (dx >= 0)
            {
                return initAngle;
            }
            return Math.PI + initAngle;
        }

        /// <summary>
        /// Extends the ray from first through second by dist past second. For example, first (0,0),
        /// second (10,0) and dist 5 give (15,0).
        /// </summary>
        public static PointF GetPointOnLine(PointF first, PointF second, double dist)
        {
            double angle = GetAngle(first, second);
            return new PointF((float) (second.X + dist*Math.Cos(angle)), (float) (second.Y + dist*Math.Sin(angle)));
        }

        public static PointF GetPointOnLine(PointF first, PointF second)
        {
            // Uses the default 50 pixel offset.
            return GetPointOnLine(first, second, RotatePointDistance);
        }

        /// <summary>
        /// Reflects a through the midpoint m of b and c, so the result is b+c-a. For example, a
        /// (0,0), b (2,0), c (0,2) give m (1,1) and the result (2,2).
        /// </summary>
        public static PointF GetParallelogramFourthPoint(PointF a, PointF b, PointF c)
        {
            var m = new PointF((b.X + c.X)/2f, (b.Y + c.Y)/2f);
            return GetPointOnLine(a, m, a.GetDistance(m));
        }

        public static double GetDistance(this PointF first, PointF second)
        {
            float dx = second.X - first.X;
            float dy = second.Y - first.Y;
            return Math.Sqrt(dx*dx + dy*dy);
        }

        public static PointF GetCenter(params PointF[] points)
        {
            return new PointF
                   {
                       X = points.Average(p => p.X),
                       Y = points.Average(p => p.Y)
                   };
        }

        /// <summary>
        /// 0.5522848 is the usual cubic Bezier control-point factor for approximating a quarter
        /// circle. This returns that fraction of the way from first to second.
        /// </summary>
        public static PointF GetEllipseBezierPoint(PointF first, PointF second)
        {
            const float coef = 0.5522848f;
            return new PointF(first.X + (second.X - first.X)*coef, first.Y + (second.Y - first.Y)*coef);
        }

        /// <summary>
        /// Calculates a point in a rotated coordinates to normal coordinates transition
        /// </summary>
        /// <param name="benchmark">The point which is assumed to be at the center of our local cartesian system</param>
        /// <param name="target">A point which coordinates are to be calculated in rotated coordinates system</param>
        /// <param name="delta">Angle of rotation in radians</param>
        /// <returns>Point in normal coordinates</returns>
        public static PointF RotateToAngle(PointF benchmark, PointF target, double delta)
        {
            double angle = GetAngle(benchmark, target);
            double newAngle = angle + delta;
            // Only the direction changes; the distance from benchmark is kept.
            return SetAngle(benchmark, target, newAngle);
        }

        /// <summary>
        /// Sets a point in a rotated coordinates to normal coordinates transition
        /// </summary>
        /// <param name="benchmark">The point which is assumed to be at the center of our local cartesian system</param>
        /// <param name="target">A point which coordinates are to be calculated in rotated coordinates system</param>
        /// <param name="alpha">New angle</param>
        /// <returns>Point in normal coordinates</returns>
        public static PointF SetAngle(PointF benchmark, PointF target, double alpha)
        {
            float dy = target.Y - benchmark.Y;
            float dx = target.X - benchmark.X;
            // The radius is kept, so the result lies on the same circle around benchmark.
            double dist = Math.Sqrt(dy*dy + dx*dx);

            var x = (float) (benchmark.X + dist*Math.Cos(alpha));
            var y = (float) (benchmark.Y + dist*Math.Sin(alpha));

            return new PointF(x, y);
        }

        public static double RadToDegree(double value)
        {
            return value*180/Math.PI;
        }

        public static double NormalizeAngle(double value)
        {
            // Maps any angle into [0, 2PI). For example, -PI/2 becomes 3PI/2.
            return value - Math.Floor(value/(2*Math.PI))*2*Math.PI;
        }

        public static double DistanceFromLine(PointF p1, PointF p2, PointF point)
        {
            // A near-vertical line would make the slope blow up, so the horizontal offset is used
            // instead.
            if (Math.Abs(p1.X - p2.X) < Epsilon)
            {
                return Math.Abs(p1.X - point.X);
            }

            float m = (p2.Y - p1.Y)/(p2.X - p1.X);
            float b = p1.Y - p1.X*m;

            // This is the distance from a point to the line y = mx + b. It measures the infinite
            // line, not the segment.
            return Math.Abs(m*point.X - point.Y + b)/Math.Sqrt(m*m + 1);
        }

        private static double GetDistanceSquare(this PointF start, PointF end)
        {
            return (start.X - end.X)*(start.X - end.X) + (start.Y - end.Y)*(start.Y - end.Y);
        }
    }
}
