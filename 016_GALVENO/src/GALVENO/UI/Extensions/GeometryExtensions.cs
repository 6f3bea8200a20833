/*
 * Converts rectangles and points between System.Drawing and WPF types, centres a box inside bounds
 * and scales sizes and rectangles. Conversions to WPF widen the values to double. Conversions back
 * use float, or int for Point, so precision is lost when converting back.
 */
namespace GALVENO.UI.Extensions
{
    using System.Windows;

    public static class ConvertExtension
    {
        public static Rect ToRect(this System.Drawing.Rectangle rectangle)
        {
            return new Rect(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
        }

        public static Rect ToRect(this System.Drawing.RectangleF rectangle)
        {
            return new Rect(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
        }

        public static System.Drawing.RectangleF ToDrawingF(this Rect rectangle)
        {
            return new System.Drawing.RectangleF((float)rectangle.X, (float)rectangle.Y, (float)rectangle.Width, (float)rectangle.Height);
        }

        public static System.Drawing.Point ToDrawing(this Point point)
        {
            // Casting truncates toward zero, so (2.9, -1.5) becomes (2, -1).
            return new System.Drawing.Point((int)point.X, (int)point.Y);
        }

        public static System.Drawing.PointF ToDrawingF(this Point point)
        {
            return new System.Drawing.PointF((float)point.X, (float)point.Y);
        }
    }

    public static class Geometry
    {
        public static Point GetCenterPosition(this Rect bounds, double width, double height)
        {
            // Centres a width x height box in bounds. With bounds left 100 and width 400, a box of
            // width 200 gets x = 100 + (400 - 200) / 2 = 200. A box wider than the bounds gets an
            // x left of bounds.Left.
            var x = bounds.Left + ((bounds.Width - width) / 2);
            var y = bounds.Top + ((bounds.Height - height) / 2);
            return new Point(x, y);
        }

		public static Size Scale(this Size rectangle, double scaleX, double scaleY)
		{
			return new Size(rectangle.Width * scaleX, rectangle.Height * scaleY);
		}

		/// <summary>
		/// Scales position and size of device-pixel bounds, e.g. to WPF units.
		/// </summary>
		public static Rect Scale(this System.Drawing.Rectangle rectangle, double scaleX, double scaleY)
		{
			// Scales position and size alike, so (10, 20, 100, 50) at 1.5 becomes (15, 30, 150,
			// 75).
			return new Rect(rectangle.X * scaleX, rectangle.Y * scaleY, rectangle.Width * scaleX, rectangle.Height * scaleY);
		}
    }
}
