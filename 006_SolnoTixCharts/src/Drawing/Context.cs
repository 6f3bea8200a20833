/*
 * Implements the drawing interface on top of a GDI+ Graphics object, and uses the current
 * localization provider's StringFormat for text. Most calls that take single coordinates or points
 * pass them through FixCoordinate, which clamps them between MinCoordinate and MaxCoordinate.
 * Overloads taking whole rectangles, rectangle arrays or paths go to Graphics unchanged. For text
 * alignment, the shared format is copied and the copy's alignment is set. For right-to-left
 * formats, the float-position DrawString either swaps alignment or, for numbers, drops the
 * right-to-left flag. Each Draw overload for a primitive fills with its Brush and then outlines
 * with its Pen, each only when it is set.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows;
using IxneDor;
using IxneDor.Computation;
using SolnoTix.Charts.ChartObjects.Implementations.Helpers;
using IxneDor.Helpers;
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.Enums;

namespace SolnoTix.Charts.Drawing
{
    /// <summary>
    /// When coordinate of any object, used in drawing functions in <see cref="Graphics"/>, exceeds 2^30-64 or becomes less than -2^30-64 exception is thrown with message 'A generic error occurred in GDI+.'
    /// These objects: <see cref="Pen"/>, <see cref="PointF"/>, <see cref="RectangleF"/> etc.
    /// <see href="ChartErrorGenericErrorInGDIPlus"/>
    /// </summary>
    public class Context : IDrawingContext
	{
		/// <summary>
		/// 1 &lt;&lt; 30 is 1073741824, so positions are kept within plus or minus 1073741760; only
		/// positions are clamped, never widths or heights.
		/// </summary>
		private const int MaxCoordinate = (1 << 30) - 64;
		private const int MinCoordinate = -(1 << 30) + 64;
        /// <summary>
        /// A rotation angle whose magnitude is below this is treated as zero and skipped.
        /// </summary>
        private const double Tolerance = 0.00000001;

		private readonly Graphics _graphics;
		private readonly StringFormat _stringFormat;

		public Context(Graphics graphics, ILocalizationRegistry registry)
		{
			_graphics = graphics;
			// The format is read once here and may be null; GetFormat and GetStringFormat both
			// handle a null format.
			_stringFormat = registry.CurrentProvider.StringFormat;
		}
		
		public SizeF MeasureString(string text, Font font)
		{
            return _graphics.MeasureString(text, font, 0, _stringFormat);
		}

        public void DrawString(string text, Font font, Brush brush, RectangleF layoutRectangle, StringAlignment alignment)
        {
            _graphics.DrawString(text, font, brush, layoutRectangle, GetFormat(alignment));
        }

        public void DrawString(string text, Font font, Brush brush, RectangleF layoutRectangle)
        {
            _graphics.DrawString(text, font, brush, layoutRectangle, _stringFormat);
        }

        /// <summary>
        /// Keeps the given width, raised to at least half the width of "Yy", and grows the layout
        /// height by one line per pass until every character fits. It returns the size rounded up,
        /// with height equal to line height times lines filled. For example, if "Yy" measures 20 by
        /// 15 and the layout is 5 by 0, the width becomes 10 and the height rises by 15 per pass.
        /// With isWidthNormalized false, the returned width is the measured text width instead of
        /// the layout width.
        /// </summary>
        public System.Drawing.Size MeasureText(string text, Font font, SizeF layoutArea, StringAlignment alignment, bool isWidthNormalized)
        {
            // Measured with the default format, this gives one line's height and a rough width for
            // a single letter.
            SizeF charSize = _graphics.MeasureString("Yy", font);
            float rectHeight = charSize.Height;
            float stringInc = charSize.Width / 2f;
            int charactersFitted, linesFilled;
            SizeF newRect = layoutArea;

            if (newRect.Width < stringInc)
            {
                newRect = new SizeF(stringInc, newRect.Height); //start with 1 letter at least
            }

            do
            {
                _graphics.MeasureString(text, font, newRect, GetFormat(alignment), out charactersFitted, out linesFilled);
                if (charactersFitted != text.Length)
                {
                    newRect = new SizeF(newRect.Width, newRect.Height + rectHeight);
                }
            } while (charactersFitted != text.Length);
            
            if (!isWidthNormalized)
            {
                // Measuring again within the final box returns the tight text size, and its width
                // replaces the layout width.
                newRect = _graphics.MeasureString(text, font, newRect, GetFormat(alignment), out charactersFitted, out linesFilled); // get actual width
            }

            // Height comes from the lines filled in the last measure, not from the measured
            // height.
            return new System.Drawing.Size((int)Math.Ceiling(newRect.Width), (int)Math.Ceiling(rectHeight * linesFilled));
        }

	    /// <summary>
	    /// isNumeric matters only when the shared format is right-to-left.
	    /// </summary>
	    public void DrawString(string text, Font font, Brush brush, float x, float y, bool isNumeric = false)
	    {
            // if string is numeric and format has right-to-left direction then draw string with left-to-right direction
	        _graphics.DrawString(text, font, brush, FixCoordinate(x), FixCoordinate(y), GetStringFormat(isNumeric));
		}
        /// <summary>
        /// Without a right-to-left flag, the shared format is returned as it is, not copied. With
        /// the flag, numeric text gets a copy with the same alignment and the flag cleared, and
        /// other text gets a copy with Near and Far swapped.
        /// </summary>
        private StringFormat GetStringFormat(bool isNumeric)
        {
            if (_stringFormat == null || !_stringFormat.FormatFlags.IsSet(StringFormatFlags.DirectionRightToLeft))
            {
                return _stringFormat;
            }

            // RTL align direction is opposite LTR. Need to inverse alignment.   
            if (isNumeric)
            {
                // This is a copy, so clearing the flag leaves the shared format unchanged.
                var format = GetFormat(_stringFormat.Alignment);
                format.FormatFlags = format.FormatFlags.Unset(StringFormatFlags.DirectionRightToLeft);
                return format;
            }

            return GetFormat(InverseAligment(_stringFormat.Alignment));
        }

	    /// <summary>
	    /// Center and any other value map to Center.
	    /// </summary>
	    private static StringAlignment InverseAligment(StringAlignment alignment)
	    {
	        switch (alignment)
	        {
	            case StringAlignment.Near:
	                return StringAlignment.Far;
	            case StringAlignment.Far:
	                return StringAlignment.Near;
	            default:
	                return StringAlignment.Center;
	        }
	    }

	    public void DrawString(string text, Font font, Brush brush, float x, float y, StringAlignment alignment)
		{
            _graphics.DrawString(text, font, brush, FixCoordinate(x), FixCoordinate(y), GetFormat(alignment));
		}

		public void DrawString(string text, Font font, Brush brush, PointF point)
		{
			// Uses the shared format directly, so unlike the float-position overload, no
			// right-to-left alignment swap happens here.
			_graphics.DrawString(text, font, brush, FixCoordinates(point), _stringFormat);
		}

        /// <summary>
        /// Places a label beside target, on the side away from center. For Right alignment, the
        /// anchor first moves right by the text width and the text is drawn Far-aligned from the
        /// resulting point. For example, with center (100,100), target (50,120) and text 30 by 10,
        /// temp is (80,120), which resolves to (50,120).
        /// </summary>
        public void DrawString(PointF center, PointF target, string text, Brush brush, Font font, TextAlignment alignment = TextAlignment.Left)
        {
            var size = MeasureString(text, font);

            if (alignment == TextAlignment.Right)
            {
                var temp = new PointF(target.X + size.Width, target.Y);
                var position = GetLabelPosition(center, temp, size);
                _graphics.DrawString(text, font, brush, FixCoordinates(position), GetFormat(StringAlignment.Far));
            }
            else
            {
                DrawString(text, font, brush, GetLabelPosition(center, target, size));
            }
        }

	    /// <summary>
	    /// Example: center (100,100), target (50,120) and size 30 by 10 give (20,120). X moves left
	    /// by the width because target is left of center, and Y stays because target is below
	    /// center. A difference of 0 counts as right or below.
	    /// </summary>
	    private static PointF GetLabelPosition(PointF center, PointF target, SizeF size)
	    {
	        return new PointF(target.X + (target.X - center.X >= 0 ? 0 : -size.Width), target.Y + (target.Y - center.Y >= 0 ? 0 : -size.Height));
	    }

        /// <summary>
        /// Returns a fresh copy on each call, so the shared format is never changed; with no shared
        /// format, a default StringFormat is used.
        /// </summary>
        private StringFormat GetFormat(StringAlignment alignment)
        {
            var format = _stringFormat == null ? new StringFormat() : (StringFormat)_stringFormat.Clone();
            format.Alignment = alignment;

            return format;
	    }

        /// <summary>
        /// With outer true, the corner arcs lie outside the x, y, width, height box, so the shape
        /// spans width + 2 * radius by height + 2 * radius from x, y. With outer false, the arcs
        /// lie inside, and the shape stays within width by height. The fill is drawn before the
        /// outline, so the pen stays visible. Coordinates here are not clamped.
        /// </summary>
        public void DrawRoundRectangle(int x, int y, int width, int height, int radius, bool outer, Brush brush = null, Pen pen = null)
        {
            using (var path = new GraphicsPath())
            {
                if (outer)
                {
                    path.AddLine(x + radius, y, x + width + radius, y);
                    path.AddArc(x + width, y, radius * 2, radius * 2, 270, 90);
                    path.AddLine(x + width + (2 * radius), y + radius, x + width + (2 * radius), y + height + radius);
                    path.AddArc(x + width, y + height, radius * 2, radius * 2, 0, 90);
                    path.AddLine(x + width + radius, y + height + (2 * radius), x + radius, y + height + (2 * radius));
                    path.AddArc(x, y + height, radius * 2, radius * 2, 90, 90);
                    path.AddLine(x, y + height + radius, x, y + radius);
                    path.AddArc(x, y, radius * 2, radius * 2, 180, 90);
                }
                else
                {
                    path.AddLine(x + radius, y, x + width - (radius * 2), y);
                    path.AddArc(x + width - (radius * 2), y, radius * 2, radius * 2, 270, 90);
                    path.AddLine(x + width, y + radius, x + width, y + height - (radius * 2));
                    path.AddArc(x + width - (radius * 2), y + height - (radius * 2), radius * 2, radius * 2, 0, 90);
                    path.AddLine(x + width - (radius * 2), y + height, x + radius, y + height);
                    path.AddArc(x, y + height - (radius * 2), radius * 2, radius * 2, 90, 90);
                    path.AddLine(x, y + height - (radius * 2), x, y + radius);
                    path.AddArc(x, y, radius * 2, radius * 2, 180, 90);
                }

                path.CloseFigure();

                if (brush != null)
                {
                    _graphics.FillPath(brush, path);
                }

                if (pen != null)
                {
                    _graphics.DrawPath(pen, path);
                }
            }
        }

		public void FillRectangles(Brush brush, System.Drawing.Rectangle[] rects)
		{
			_graphics.FillRectangles(brush, rects);
		}

		public void FillRectangles(Brush brush, RectangleF[] rects)
		{
			_graphics.FillRectangles(brush, rects);
		}

		/// <summary>
		/// Only the position is clamped; width and height are passed through as given.
		/// </summary>
		public void FillRectangle(Brush brush, float x, float y, float width, float height)
		{
			_graphics.FillRectangle(brush, FixCoordinate(x), FixCoordinate(y), width, height);
		}
        
        public void FillRectangle(Brush brush, System.Drawing.Rectangle rect)
		{
			_graphics.FillRectangle(brush, rect);
		}
        
        public void FillRectangle(Brush brush, RectangleF rect)
		{
			_graphics.FillRectangle(brush, rect);
		}

		public void DrawRectangles(Pen pen, System.Drawing.Rectangle[] rects)
		{
			_graphics.DrawRectangles(pen, rects);
		}

		public void DrawRectangle(Pen pen,  float x, float y, float width, float height)
		{
			_graphics.DrawRectangle(pen, FixCoordinate(x), FixCoordinate(y), width, height);
		}
        
        public void DrawRectangle(Pen pen, System.Drawing.Rectangle rect)
		{
			_graphics.DrawRectangle(pen, rect);
		}

		public void DrawLine(Pen pen, PointF pt1, PointF pt2)
		{
			_graphics.DrawLine(pen, FixCoordinates(pt1), FixCoordinates(pt2));
		}

		public void DrawLine(Pen pen, float x1, float y1, float x2, float y2)
		{
			_graphics.DrawLine(pen, FixCoordinate(x1), FixCoordinate(y1), FixCoordinate(x2), FixCoordinate(y2));
		}

		/// <summary>
		/// FixCoordinate returns float, so this ends in the float DrawLine of Graphics.
		/// </summary>
		public void DrawLine(Pen pen, int x1, int y1, int x2, int y2)
		{
			_graphics.DrawLine(pen, FixCoordinate(x1), FixCoordinate(y1), FixCoordinate(x2), FixCoordinate(y2));
		}

		public void FillPath(Brush brush, GraphicsPath path)
		{
			_graphics.FillPath(brush, path);
		}

        public void DrawPath(Pen pen, GraphicsPath path)
		{
			_graphics.DrawPath(pen, path);
		}

        /// <summary>
        /// 	<para>When coordinate of any point exceeds 2^30-64 or becomes less than -2^30-64 exception is thrown with message 'A generic error occurred in GDI+.'</para>
        /// 	<para>To fix this exception the list of points are converted to list of points which coordinates are less than 2^30-64 and greater than -2^30-64. <see href="ChartErrorGenericErrorInGDIPlus"/></para>
        /// </summary>
        /// <param name="pen"></param>
        /// <param name="points"></param>
        public void DrawCurve(Pen pen, PointF[] points)
		{
			// Select builds a new array, so the caller's points are left as they are.
			_graphics.DrawCurve(pen, points.Select(FixCoordinates).ToArray());
		}

		public void FillEllipse(Brush brush, float x, float y, float width, float height)
		{
			_graphics.FillEllipse(brush, FixCoordinate(x), FixCoordinate(y), width, height);
		}

		public void DrawEllipse(Pen pen, float x, float y, float width, float height)
		{
			_graphics.DrawEllipse(pen, FixCoordinate(x), FixCoordinate(y), width, height);
		}

		/// <summary>
		/// The rotation is added to the current transform of the shared Graphics, so it affects
		/// every later call on this context.
		/// </summary>
		public void RotateTransform(float angle)
		{
            if (Math.Abs(angle) >= Tolerance)
		    {
                _graphics.RotateTransform(angle);
		    }
		}

		/// <summary>
		/// The angle is in radians and is converted to degrees; the tolerance check compares the
		/// radian value.
		/// </summary>
		public void RotateTransformRad(float angle)
		{
            if (Math.Abs(angle) >= Tolerance)
            {
                _graphics.RotateTransform((float)Geometry.RadToDegree(angle));
		    }
		}
	    
        /// <summary>
        /// Draws an X as the two diagonals of the box from Point to Point plus Size. Without a Pen
        /// nothing is drawn, and Brush is ignored.
        /// </summary>
        public void Draw(Cross cross)
		{
			if (cross.Pen != null)
			{
				var x = FixCoordinate(cross.Point.X + cross.Size.Width);
				var y = FixCoordinate(cross.Point.Y + cross.Size.Height);
				_graphics.DrawLine(cross.Pen, FixCoordinate(cross.Point.X), FixCoordinate(cross.Point.Y), x, y);
				_graphics.DrawLine(cross.Pen, FixCoordinate(cross.Point.X), y, x, FixCoordinate(cross.Point.Y));
			}
		}

		/// <summary>
		/// Size is the radius. With center (10,10) and Size 4, the bounding box starts at (6,6) and
		/// is 8 by 8.
		/// </summary>
		public void Draw(Circle circle)
		{
			var diameter = circle.Size*2;
			
            if (circle.Brush != null)
            {
                _graphics.FillEllipse(circle.Brush, FixCoordinate(circle.Point.X - circle.Size), FixCoordinate(circle.Point.Y - circle.Size), diameter, diameter);
            }
			
            if (circle.Pen != null)
			{
				_graphics.DrawEllipse(circle.Pen, FixCoordinate(circle.Point.X - circle.Size), FixCoordinate(circle.Point.Y - circle.Size), diameter, diameter);
			}
		}

		/// <summary>
		/// Unlike Circle, Point is the top-left corner of the bounding box, and Size gives the
		/// box's width and height.
		/// </summary>
		public void Draw(Ellipse ellipse)
		{
            if (ellipse.Brush != null)
            {
                _graphics.FillEllipse(ellipse.Brush, FixCoordinate(ellipse.Point.X), FixCoordinate(ellipse.Point.Y), ellipse.Size.Width, ellipse.Size.Height);
            }
			
            if (ellipse.Pen != null)
			{
				_graphics.DrawEllipse(ellipse.Pen, FixCoordinate(ellipse.Point.X), FixCoordinate(ellipse.Point.Y), ellipse.Size.Width, ellipse.Size.Height);
			}
		}

		/// <summary>
		/// Needs a Pen and at least two points. DrawLines joins the points with straight segments
		/// rather than a smoothed curve.
		/// </summary>
		public void Draw(Curve shape)
		{
            if (shape.Pen != null && shape.Points != null && shape.Points.Length > 1)
            {
                _graphics.DrawLines(shape.Pen, shape.Points.Select(FixCoordinates).ToArray());
		    }
		}
	    
        public void Draw(Line shape)
		{
			if (shape.Pen != null)
			{
                _graphics.DrawLine(shape.Pen, FixCoordinates(shape.Point1), FixCoordinates(shape.Point2));
			}
		}

		public void Draw(Rectangle shape)
		{
            if (shape.Brush != null)
            {
                _graphics.FillRectangle(shape.Brush, FixCoordinate(shape.Point.X), FixCoordinate(shape.Point.Y), shape.Size.Width, shape.Size.Height);
            }
			
            if (shape.Pen != null)
			{
				_graphics.DrawRectangle(shape.Pen, FixCoordinate(shape.Point.X), FixCoordinate(shape.Point.Y), shape.Size.Width, shape.Size.Height);
			}
		}

		public void Clear(Color color)
		{
			_graphics.Clear(color);
		}

		/// <summary>
		/// Example: 2e9 becomes 1073741760 and -2e9 becomes -1073741760. NaN fails both comparisons
		/// and is returned unchanged.
		/// </summary>
		private static float FixCoordinate(float coordinate)
		{
			if (coordinate >= MaxCoordinate)
			{
				return MaxCoordinate;
			}

			if (coordinate <= MinCoordinate)
			{
				return MinCoordinate;
			}

			return coordinate;
		}

		private static PointF FixCoordinates(PointF point)
		{
			var x = FixCoordinate(point.X);
			var y = FixCoordinate(point.Y);

			return new PointF(x, y);
		}
	}
}
