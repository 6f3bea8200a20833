using System.Drawing;
using System.Windows;
using Point = System.Windows.Point;

namespace SolnoTix.Charts.Drawing
{
    /// <summary>
    /// 	<para>
    /// 		When coordinate of any point exceeds 2^30-64 or becomes less than -2^30-64 exception is thrown with
    /// 		message 'A generic error occurred in GDI+.'
    /// 	</para>
    /// 	<para>
    /// 		To fix this exception the list of points are converted to list of points which coordinates are less than 2^30-64 and greater than -2^30-64.
    ///         <see href="ChartErrorGenericErrorInGDIPlus" />
    /// 	</para>
    /// </summary>
    public class Curve : DrawingPrimitive
	{
		public PointF[] Points { get; }

        public Curve(PointF[] points)
        {
            Points = points;
        }

        public override void Draw(IDrawingContext graphics)
		{
			graphics.Draw(this);
		}

	    /// <summary>
	    /// Hit if the point lies on any consecutive segment; with fewer than two points there are
	    /// no segments and the result is false.
	    /// </summary>
	    public override bool InBound(Point point)
	    {
			for (var i = 0; i < Points.Length - 1; i++)
			{
				var line = new Line(Points[i], Points[i + 1]);
				if (line.InBound(point))
				{
					return true;
				}
			}
		    return false;
	    }

		/// <summary>
		/// True if any segment spans the point's X, widened by the offset when considerOffset is
		/// set.
		/// </summary>
		public override bool InHorizontalRange(Point point, bool considerOffset = true)
		{
			for (var i = 0; i < Points.Length - 1; i++)
			{
				var line = new Line(Points[i], Points[i + 1]);
				if (line.InHorizontalRange(point, considerOffset))
				{
					return true;
				}
			}

			return false;
		}
	}
}
