using System.Drawing;
using System.Windows;

namespace SolnoTix.Charts.Drawing
{
    /// <summary>
    /// Represents base class for drawing primitive objects defined by point and size.
    /// </summary>
    public abstract class PointSizePrimitive : DrawingPrimitive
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
        /// Gets or sets the drawing primitive size.
        /// </summary>
        public SizeF Size
        {
            get;
            set;
        }

        protected PointSizePrimitive(PointF point, SizeF size)
        {
            Point = point;
            Size = size;
        }
    }
}
