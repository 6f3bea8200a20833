/*
 * An axis-aligned box given by a top-left Point and a Size, drawn through the context's Rectangle
 * overload. Hit tests widen the box by InBoundOffset on every side, and the horizontal test checks
 * only X overlap.
 */
using System.Drawing;
using System.Windows;
using Point = System.Windows.Point;

namespace SolnoTix.Charts.Drawing
{
    public class Rectangle : PointSizePrimitive
    {
        public Rectangle(PointF point, SizeF size)
            : base(point, size)
		{
		}

		public override void Draw(IDrawingContext graphics)
		{
			graphics.Draw(this);
		}

	    public override bool InBound(Point point)
	    {
            // The box is widened by the offset on every side, so a press just outside any edge
            // still hits.
            var p = new PointF(Point.X - InBoundOffset, Point.Y - InBoundOffset);
            var size = new SizeF(Size.Width + 2 * InBoundOffset, Size.Height + 2 * InBoundOffset);
            var rect = new RectangleF(p, size);
            return rect.Contains((float)point.X, (float)point.Y);
	    }

		/// <summary>
		/// Example: with X 10, width 5 and offset 3, a point X from 7 to 18 passes.
		/// </summary>
		public override bool InHorizontalRange(Point point, bool considerOffset = true)
		{
			if (Point.X > point.X + GetOffset(considerOffset))
			{
				return false;
			}

			return Point.X + Size.Width >= point.X - GetOffset(considerOffset);
		}
	}
}
