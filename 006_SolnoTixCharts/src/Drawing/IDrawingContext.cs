using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows;

namespace SolnoTix.Charts.Drawing
{
    /// <summary>
    /// Interface for the drawing operations of the chart.
    /// </summary>
    public interface IDrawingContext
    {
        /// <summary>
        /// Measures the string.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="font">The font.</param>
        /// <returns></returns>
        SizeF MeasureString(string text, Font font);
        
        /// <summary>
        /// Draws the string.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="font">The font.</param>
        /// <param name="brush">The brush.</param>
        /// <param name="layoutRectangle">The layout rectangle.</param>
        /// <param name="alignment">The alignment.</param>
        void DrawString(string text, Font font, Brush brush, RectangleF layoutRectangle, StringAlignment alignment);
        
        /// <summary>
        /// Draws the string.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="font">The font.</param>
        /// <param name="brush">The brush.</param>
        /// <param name="layoutRectangle">The layout rectangle.</param>
        void DrawString(string text, Font font, Brush brush, RectangleF layoutRectangle);
        
        /// <summary>
        /// Measures the text.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="font">The font.</param>
        /// <param name="layoutArea">The layout area.</param>
        /// <param name="alignment">The alignment.</param>
        /// <param name="isWidthNormalized">if set to <c>true</c> [is width normalized].</param>
        /// <returns></returns>
        System.Drawing.Size MeasureText(string text, Font font, SizeF layoutArea, StringAlignment alignment, bool isWidthNormalized);
        
        /// <summary>
        /// Draws the string.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="font">The font.</param>
        /// <param name="brush">The brush.</param>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="isNumeric">if set to <c>true</c> [is numeric].</param>
        void DrawString(string text, Font font, Brush brush, float x, float y, bool isNumeric = false);
        
        /// <summary>
        /// Draws the string.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="font">The font.</param>
        /// <param name="brush">The brush.</param>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="alignment">The alignment.</param>
        void DrawString(string text, Font font, Brush brush, float x, float y, StringAlignment alignment);
        
        /// <summary>
        /// Draws the string.
        /// </summary>
        /// <param name="text">The text.</param>
        /// <param name="font">The font.</param>
        /// <param name="brush">The brush.</param>
        /// <param name="point">The point.</param>
        void DrawString(string text, Font font, Brush brush, PointF point);

        /// <summary>
        /// Draws the string.
        /// </summary>
        /// <param name="center">The center.</param>
        /// <param name="target">The target.</param>
        /// <param name="text">The text.</param>
        /// <param name="brush">The brush.</param>
        /// <param name="font">The font.</param>
        /// <param name="alignment">The alignment.</param>
        void DrawString(PointF center, PointF target, string text, Brush brush, Font font, TextAlignment alignment = TextAlignment.Left);

        /// <summary>
        /// Draws the round rectangle.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="radius">The radius.</param>
        /// <param name="outer">if set to <c>true</c> [outer].</param>
        /// <param name="brush">The brush.</param>
        /// <param name="pen">The pen.</param>
        void DrawRoundRectangle(int x, int y, int width, int height, int radius, bool outer, Brush brush = null, Pen pen = null);
        
        /// <summary>
        /// Fills the rectangles.
        /// </summary>
        /// <param name="brush">The brush.</param>
        /// <param name="rects">The rects.</param>
        void FillRectangles(Brush brush, System.Drawing.Rectangle[] rects);
        
        /// <summary>
        /// Fills the rectangles.
        /// </summary>
        /// <param name="brush">The brush.</param>
        /// <param name="rects">The rects.</param>
        void FillRectangles(Brush brush, RectangleF[] rects);
        
        /// <summary>
        /// Fills the rectangle.
        /// </summary>
        /// <param name="brush">The brush.</param>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        void FillRectangle(Brush brush, float x, float y, float width, float height);
        
        /// <summary>
        /// Fills the rectangle.
        /// </summary>
        /// <param name="brush">The brush.</param>
        /// <param name="rect">The rect.</param>
        void FillRectangle(Brush brush, System.Drawing.Rectangle rect);
        
        /// <summary>
        /// Fills the rectangle.
        /// </summary>
        /// <param name="brush">The brush.</param>
        /// <param name="rect">The rect.</param>
        void FillRectangle(Brush brush, RectangleF rect);
        
        /// <summary>
        /// Draws the rectangles.
        /// </summary>
        /// <param name="pen">The pen.</param>
        /// <param name="rects">The rects.</param>
        void DrawRectangles(Pen pen, System.Drawing.Rectangle[] rects);
        
        /// <summary>
        /// Draws the rectangle.
        /// </summary>
        /// <param name="pen">The pen.</param>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        void DrawRectangle(Pen pen, float x, float y, float width, float height);
        
        /// <summary>
        /// Draws the rectangle.
        /// </summary>
        /// <param name="pen">The pen.</param>
        /// <param name="rect">The rect.</param>
        void DrawRectangle(Pen pen, System.Drawing.Rectangle rect);

        /// <summary>
        /// Draws the line.
        /// </summary>
        /// <param name="pen">The pen.</param>
        /// <param name="pt1">The PT1.</param>
        /// <param name="pt2">The PT2.</param>
        void DrawLine(Pen pen, PointF pt1, PointF pt2);
        
        /// <summary>
        /// Draws the line.
        /// </summary>
        /// <param name="pen">The pen.</param>
        /// <param name="x1">The x1.</param>
        /// <param name="y1">The y1.</param>
        /// <param name="x2">The x2.</param>
        /// <param name="y2">The y2.</param>
        void DrawLine(Pen pen, float x1, float y1, float x2, float y2);
        
        /// <summary>
        /// Draws the line.
        /// </summary>
        /// <param name="pen">The pen.</param>
        /// <param name="x1">The x1.</param>
        /// <param name="y1">The y1.</param>
        /// <param name="x2">The x2.</param>
        /// <param name="y2">The y2.</param>
        void DrawLine(Pen pen, int x1, int y1, int x2, int y2);
        
        /// <summary>
        /// Fills the path.
        /// </summary>
        /// <param name="brush">The brush.</param>
        /// <param name="path">The path.</param>
        void FillPath(Brush brush, GraphicsPath path);
        
        /// <summary>
        /// Draws the path.
        /// </summary>
        /// <param name="pen">The pen.</param>
        /// <param name="path">The path.</param>
        void DrawPath(Pen pen, GraphicsPath path);
        
        /// <summary>
        /// Draws the curve.
        /// </summary>
        /// <param name="pen">The pen.</param>
        /// <param name="points">The points.</param>
        void DrawCurve(Pen pen, PointF[] points);
        
        /// <summary>
        /// Fills the ellipse.
        /// </summary>
        /// <param name="brush">The brush.</param>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        void FillEllipse(Brush brush, float x, float y, float width, float height);
        
        /// <summary>
        /// Draws the ellipse.
        /// </summary>
        /// <param name="pen">The pen.</param>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        void DrawEllipse(Pen pen, float x, float y, float width, float height);
        
        /// <summary>
        /// Rotates the transform.
        /// </summary>
        /// <param name="angle">The angle.</param>
        void RotateTransform(float angle);
        
        /// <summary>
        /// Rotates the transform rad.
        /// </summary>
        /// <param name="angle">The angle.</param>
        void RotateTransformRad(float angle);

        /// <summary>
        /// Draws the specified cross.
        /// </summary>
        /// <param name="cross">The cross.</param>
        void Draw(Cross cross);

        /// <summary>
        /// Draws the specified circle.
        /// </summary>
        /// <param name="circle">The circle.</param>
        void Draw(Circle circle);

        /// <summary>
        /// Draws the specified ellipse.
        /// </summary>
        /// <param name="ellipse">The ellipse.</param>
        void Draw(Ellipse ellipse);

        /// <summary>
        /// Draws the specified shape.
        /// </summary>
        /// <param name="shape">The shape.</param>
        void Draw(Curve shape);

        /// <summary>
        /// Draws the specified shape.
        /// </summary>
        /// <param name="shape">The shape.</param>
        void Draw(Line shape);

        /// <summary>
        /// Draws the specified shape.
        /// </summary>
        /// <param name="shape">The shape.</param>
        void Draw(Rectangle shape);

        /// <summary>
        /// Clears the specified color.
        /// </summary>
        /// <param name="color">The color.</param>
        void Clear(Color color);
    }
}
