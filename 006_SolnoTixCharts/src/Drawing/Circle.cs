using System;
using System.Drawing;
using System.Windows;

namespace SolnoTix.Charts.Drawing
{
    /// <summary>
    /// Represents drawing primitive in the shape of circle.
    /// </summary>
    public class Circle : DrawingPrimitive
    {
        /// <summary>
        /// Gets or sets the drawing primitive point.
        /// </summary>
        public PointF Point
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the drawing primitive size in pixels.
        /// </summary>
        public float Size
        {
            get;
            set;
        }

        public Circle()
        {
        }

        public Circle(PointF point, float size)
        {
            Point = point;
            Size = size;
        }

        /// <summary>
        /// Draws the specified graphics.
        /// </summary>
        /// <param name="graphics">The graphics.</param>
        public override void Draw(IDrawingContext graphics)
        {
            graphics.Draw(this);
        }

        public override bool InBound(System.Windows.Point point)
        {
            var lenX = Math.Abs(point.X - Point.X);
            var lenY = Math.Abs(point.Y - Point.Y);

            var lenS = lenX * lenX + lenY * lenY;
            // Size acts as a radius measured from Point, with a 3-pixel tolerance. Example: Size 4
            // hits a point up to 7 pixels away.
            return Size + InBoundOffset >= Math.Sqrt(lenS);
        }

        public override bool InHorizontalRange(System.Windows.Point point, bool considerOffset = true)
        {
            // The range runs rightward from the centre only, and matches the InBound test only on
            // the right side.
            return Point.X - GetOffset(considerOffset) <= point.X
                && Point.X + Size + GetOffset(considerOffset) >= point.X;
        }
    }
}
