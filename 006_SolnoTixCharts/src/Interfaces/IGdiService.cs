using System.Drawing;
using System.Drawing.Drawing2D;
using SolnoTix.Algo.Enums;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Interfaces
{
    /// <summary>
    /// Interface for the service which encapsulates the GDI object creation. 
    /// </summary>
    public interface IGdiService
    {
        /// <summary>
        /// Creates the font.
        /// </summary>
        /// <param name="font">The font.</param>
        /// <returns></returns>
        Font CreateFont(IFontTemplate font);

        /// <summary>
        /// Gets the font information.
        /// </summary>
        /// <param name="font">The font.</param>
        /// <returns></returns>
        FontInfo GetFontInfo(IFontTemplate font);

        /// <summary>
        /// Creates the brush.
        /// </summary>
        /// <param name="template">The font template.</param>
        /// <returns></returns>
        Brush CreateBrush(IFontTemplate template);

        /// <summary>
        /// Creates the brush.
        /// </summary>
        /// <param name="color">The color.</param>
        /// <returns></returns>
        Brush CreateBrush(Color color);

        /// <summary>
        /// Creates the light pen.
        /// </summary>
        /// <param name="color">The color.</param>
        /// <param name="width">The width.</param>
        /// <returns></returns>
        Pen CreateLightPen(Color color, int width);

        /// <summary>
        /// Creates the pen.
        /// </summary>
        /// <param name="color">The color.</param>
        /// <returns></returns>
        Pen CreatePen(Color color);

        /// <summary>
        /// Creates the pen.
        /// </summary>
        /// <param name="color">The color.</param>
        /// <param name="style">The style.</param>
        /// <returns></returns>
        Pen CreatePen(Color color, DashStyle style);

        /// <summary>
        /// Creates the pen.
        /// </summary>
        /// <param name="color">The color.</param>
        /// <param name="width">The width.</param>
        /// <returns></returns>
        Pen CreatePen(Color color, int width);
        /// <summary>
        /// Creates a pen from a line template.
        /// </summary>
        Pen CreatePen(ILineTemplate template);
        /// <summary>
        /// Creates a brush for an indicator output color.
        /// </summary>
        Brush CreateBrush(OutputColor color);
        /// <summary>
        /// Creates a pen for an indicator output color.
        /// </summary>
        Pen CreatePen(OutputColor color);
        /// <summary>
        /// Creates a pen from color, dash style and width together.
        /// </summary>
        Pen CreatePen(Color color, DashStyle style, int width);
        /// <summary>
        /// Turns the given points into a graphics path of connected lines, for use with FillPath or
        /// DrawPath.
        /// </summary>
        GraphicsPath ToLinePath(PointF[] p);
    }
}
