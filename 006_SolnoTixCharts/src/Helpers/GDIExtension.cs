/*
 * Converts chart color and style enums into GDI+ and WPF drawing types. ToMediaColor builds on
 * ToColor, and the dash style conversions run in both directions.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using SolnoTix.Algo.Enums;

namespace SolnoTix.Charts.Helpers
{
    public static class GdiExtension
    {
        public static System.Windows.Media.Color ToMediaColor(this OutputColor color)
        {
            var drawingColor = color.ToColor();
            return System.Windows.Media.Color.FromArgb(drawingColor.A, drawingColor.R, drawingColor.G, drawingColor.B);
        }

        public static Color ToColor(this OutputColor color)
        {
            // The enum's integer value supplies the red, green and blue bytes, and OR-ing in
            // 0xff000000 forces full alpha, so every result is opaque; a value of 0x00FF0000 gives
            // A 255, R 255, G 0, B 0.
            return Color.FromArgb((int)color | unchecked((int)0xff000000));
        }

        public static HatchStyle ToHatchStyle(this FillPattern pattern)
        {
            // Only the six hatched patterns are mapped; any other value, such as None or Outline,
            // throws, so callers must handle those before calling.
            switch (pattern)
            {
                case FillPattern.Slash:
                    return HatchStyle.ForwardDiagonal;
                case FillPattern.BackSlash:
                    return HatchStyle.BackwardDiagonal;
                case FillPattern.Squares:
                    return HatchStyle.Cross;
                case FillPattern.Rhomb:
                    return HatchStyle.DiagonalCross;
                case FillPattern.HorizontalLines:
                    return HatchStyle.Horizontal;
                case FillPattern.VerticalLines:
                    return HatchStyle.Vertical;
                default:
                    throw new ArgumentOutOfRangeException("pattern");
            }
        }

        public static DashStyle ToDashStyle(this LineStyle style)
        {
            switch (style)
            {
                case LineStyle.Solid:
                    return DashStyle.Solid;
                case LineStyle.Dash:
                    return DashStyle.Dash;
                case LineStyle.Dot:
                    return DashStyle.Dot;
                case LineStyle.DashDot:
                    return DashStyle.DashDot;
                case LineStyle.DashDotDot:
                    return DashStyle.DashDotDot;
                // ShortDash has no GDI+ counterpart here and is drawn as a solid line.
                case LineStyle.ShortDash:
                    return DashStyle.Solid;
                case LineStyle.Custom:
                    return DashStyle.Custom;
                default:
                    return DashStyle.Custom;
            }
        }

        public static LineStyle ToLineStyle(this DashStyle style)
        {
            // Custom and any other dash style come back as Solid, so LineStyle.Custom converted to
            // DashStyle and back ends up as Solid, and ShortDash likewise returns as Solid.
            switch (style)
            {
                case DashStyle.Solid:
                    return LineStyle.Solid;
                case DashStyle.Dash:
                    return LineStyle.Dash;
                case DashStyle.Dot:
                    return LineStyle.Dot;
                case DashStyle.DashDot:
                    return LineStyle.DashDot;
                case DashStyle.DashDotDot:
                    return LineStyle.DashDotDot;
                default:
                    return LineStyle.Solid;
            }
        }
    }
}
