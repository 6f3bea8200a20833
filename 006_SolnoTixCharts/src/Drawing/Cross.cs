/*
 * Cross primitive placed by its top-left Point and Size, with a padded rectangular hit test and a
 * horizontal band test.
 */
using System.Drawing;

namespace SolnoTix.Charts.Drawing
{
    /// <summary>
    /// Represents drawing primitive in the shape of cross.
    /// </summary>
    public class Cross : PointSizePrimitive
    {
        public Cross(PointF point, SizeF size)
            : base(point, size)
        {
        }

        public Cross(float x, float y, float width, float height)
            : this(new PointF(x, y), new SizeF(width, height))
        {
        }

        public override void Draw(IDrawingContext graphics)
        {
            graphics.Draw(this);
        }

        public override bool InBound(System.Windows.Point point)
        {
            // The hit box starts InBoundOffset left of and above Point and grows by InBoundOffset
            // in each dimension. With Point (10,10), Size 20x20 and offset 3 it covers x from 7 up
            // to, but not including, 30.
            var lightPoint = new PointF(Point.X - InBoundOffset, Point.Y - InBoundOffset);
            var largeSize = new SizeF(Size.Width + InBoundOffset, Size.Height + InBoundOffset);
            var rectangleLight = new RectangleF(lightPoint, largeSize);
            return rectangleLight.Contains((float)point.X, (float)point.Y);
        }

        public override bool InHorizontalRange(System.Windows.Point point, bool considerOffset = true)
        {
            // True when point.X lies from Point.X to Point.X plus Width, widened on both sides by
            // GetOffset for considerOffset.
            return Point.X - GetOffset(considerOffset) <= point.X
                && Point.X + GetOffset(considerOffset) + Size.Width >= point.X;
        }
    }
}
