/*
 * Base for drawable shapes. Each shape draws itself through an IDrawingContext and answers point
 * hit tests, optionally widened by InBoundOffset. Pen is used for outlines and Brush for fills.
 */
using System.Drawing;
using System.Windows;
using Point = System.Windows.Point;

namespace SolnoTix.Charts.Drawing
{
	public abstract class DrawingPrimitive
	{
		protected const int InBoundOffset = 3;

        public abstract void Draw(IDrawingContext graphics);

		public abstract bool InBound(Point point);
		
        public abstract bool InHorizontalRange(Point point, bool considerOffset = true);

		public Pen Pen { get; set; }

		public Brush Brush { get; set; }

		protected static int GetOffset(bool considerOffset)
		{
			return considerOffset ? InBoundOffset : 0;
		}
	}
}
