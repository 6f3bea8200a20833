/*
 * A straight segment between two points, drawn through the context's Line overload. InBound
 * hit-tests in two stages. First, a box around the endpoints, widened by a fixed 2 on each side,
 * rejects distant points. Then the distance from the segment's line must be under 2.
 * InHorizontalRange compares only X values.
 */
using System;
using System.Drawing;
using System.Windows;
using IxneDor;
using IxneDor.Computation;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using Point = System.Windows.Point;

namespace SolnoTix.Charts.Drawing
{
	public class Line : DrawingPrimitive
	{
        public PointF Point1 { get; set; }

        public PointF Point2 { get; set; }

        public Line(float x1, float y1, float x2, float y2)
            : this(new PointF(x1, y1), new PointF(x2, y2))
		{
		}

		public Line(PointF point1, PointF point2)
		{
			Point1 = point1;
			Point2 = point2;
		}

		public override void Draw(IDrawingContext graphics)
		{
			graphics.Draw(this);
		}

		public override bool InBound(Point point)
		{
            var p = new PointF((float)point.X, (float)point.Y);

		    var xInRange = Range<float>.Create(Math.Min(Point1.X, Point2.X) - 2, Math.Max(Point1.X, Point2.X) + 2).IsInRange(p.X);
		    if (!xInRange)
		    {
		        return false;
		    }

			var yInRange = Range<float>.Create(Math.Min(Point1.Y, Point2.Y) - 2, Math.Max(Point1.Y, Point2.Y) + 2).IsInRange(p.Y);
            if (!yInRange)
			{
				return false;
			}

            // Reached only when the point lies inside the widened box around the endpoints.
            var distance = Geometry.DistanceFromLine(Point1, Point2, p);

            return distance < 2;
		}

		/// <summary>
		/// True when the point's X, widened by the offset, overlaps the segment's X span; Y is
		/// ignored. For example, with X from 10 to 20 and offset 3, X 23 hits and X 24 does not.
		/// </summary>
		public override bool InHorizontalRange(Point point, bool considerOffset = true)
		{
			var max = Math.Max(Point1.X, Point2.X);
			if (max < point.X - GetOffset(considerOffset))
			{
				return false;
			}

			var min = Math.Min(Point1.X, Point2.X);
			return min <= point.X + GetOffset(considerOffset);
		}
	}
}
