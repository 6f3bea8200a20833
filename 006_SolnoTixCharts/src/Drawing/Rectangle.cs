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
            // The box is shifted up-left by the offset but grows by only one offset, so the margin
            // falls on the left and top edges only.
            var p = new PointF(Point.X - InBoundOffset, Point.Y - InBoundOffset);
            var size = new SizeF(Size.Width + InBoundOffset, Size.Height + InBoundOffset);
            var rect = new RectangleF(p, size);
            return rect.Contains((float)point.X, (float)point.Y);
	    }

		public override bool InHorizontalRange(Point point, bool considerOffset = true)
		{
			if (Point.X > point.X + GetOffset(considerOffset))
			{
				return false;
			}

			// Overlap test of [X, X + Width] against point.X widened by the offset.
			return Point.X + Size.Width >= point.X - GetOffset(considerOffset);
		}
	}
}
