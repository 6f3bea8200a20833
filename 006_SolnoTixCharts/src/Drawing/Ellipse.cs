/*
 * Ellipse primitive inscribed in the box given by Point and Size, with an exact elliptical hit
 * test and a horizontal band test.
 */
using System;
using System.Drawing;
using System.Windows;

namespace SolnoTix.Charts.Drawing
{
    /// <summary>
    /// Represents drawing primitive in the shape of ellipse which is built by point and size.
    /// </summary>
    public class Ellipse : PointSizePrimitive
    {
        public Ellipse(PointF point, SizeF size)
            : base(point, size)
        {
        }

        public Ellipse(float x, float y, float width, float height)
            : this(new PointF(x, y), new SizeF(width, height))
        {
        }

        public override void Draw(IDrawingContext graphics)
        {
            graphics.Draw(this);
        }

        public override bool InBound(System.Windows.Point point)
        {
            var center = new System.Windows.Point((Point.X + Size.Width / 2), Point.Y + Size.Height / 2);

            double radiusX = Size.Width / 2;
            double radiusY = Size.Height / 2;

            // A zero or negative radius would make the division below meaningless, so a degenerate
            // ellipse never reports a hit.
            if (radiusX <= 0 || radiusY <= 0)
            {
                return false;
            }

            var normalized = new System.Windows.Point(point.X - center.X, point.Y - center.Y);

            // This is the ellipse inequality on offsets from the centre. For Point (0,0) and Size
            // 40x20 the centre is (20,10) and the radii are 20 and 10, so (30,10) gives 100/400 =
            // 0.25 and counts as inside.
            return Math.Pow(normalized.X, 2) / Math.Pow(radiusX, 2) +
                    Math.Pow(normalized.Y, 2) / Math.Pow(radiusY, 2)
                    <= 1.0;
        }

        public override bool InHorizontalRange(System.Windows.Point point, bool considerOffset = true)
        {
            // The band runs from Point.X to the right edge, padded on both sides by GetOffset.
            return Point.X - GetOffset(considerOffset) <= point.X
              && Point.X + Size.Width + GetOffset(considerOffset) >= point.X;
        }
    }
}
