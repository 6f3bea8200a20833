/*
 * Extension helpers for the two colour types in use here: setting alpha from a percentage,
 * choosing a contrasting colour, parsing colour strings, converting between System.Drawing and WPF
 * colours, and scaling brightness. Each method is standalone and shares no state.
 */
using System.Windows.Media;

namespace SolnoTix.Controls.Helpers
{
    using System;
    using System.Drawing;

    public static class ColorHelper
    {
        /// <summary>
        /// Transparency is a percentage, so 0 gives alpha 255 and 100 gives alpha 0. Integer
        /// division truncates, so 50 gives 255 - 127 = 128. Values outside 0–100 push alpha outside
        /// 0–255.
        /// </summary>
        public static Color SetTransparency(this Color c, int transparency)
        {
            var alpha = 255 - (255 * transparency) / 100;
            return Color.FromArgb(alpha, c);
        }

        public static System.Windows.Media.Color Inverse(this System.Windows.Media.Color c)
        {
            var clr = System.Windows.Media.Color.FromArgb(
                c.A,
                (byte)(255 - c.R),
                (byte)(255 - c.G),
                (byte)(255 - c.B));
            // Per channel the gap is |2x - 255|, so this averages how far each channel sits from
            // mid-grey. Only colours averaging more than 80 away keep the plain inverse.
            var distance = (Math.Abs(c.R - clr.R) + Math.Abs(c.B - clr.B) + Math.Abs(c.G - clr.G)) / 3;
            if (distance > 80)
            {
                return clr;
            }

            // Near mid-grey the inverse looks almost the same, so lift each channel by 80 (capped at 255) instead:
            // (128,128,128) gives inverse (127,127,127), distance 1, and returns (208,208,208).
            return System.Windows.Media.Color.FromArgb(c.A, (byte)Math.Min(255, 80 + c.R), (byte)Math.Min(255, 80 + c.G), (byte)Math.Min(255, 80 + c.B));
        }

        /// <summary>
        /// Same rule as the WPF overload above. Black (0,0,0) inverts to white with distance 255.
        /// </summary>
        public static System.Drawing.Color Inverse(this System.Drawing.Color c)
        {
            var clr = System.Drawing.Color.FromArgb(
                c.A,
                (byte)(255 - c.R),
                (byte)(255 - c.G),
                (byte)(255 - c.B));
            var distance = (Math.Abs(c.R - clr.R) + Math.Abs(c.B - clr.B) + Math.Abs(c.G - clr.G)) / 3;
            if (distance > 80)
            {
                return clr;
            }

            return System.Drawing.Color.FromArgb(c.A, (byte)Math.Min(255, 80 + c.R), (byte)Math.Min(255, 80 + c.G), (byte)Math.Min(255, 80 + c.B));
        }

        public static System.Windows.Media.Color ToColor(this string obj)
        {
            var clr = System.Windows.Media.ColorConverter.ConvertFromString(obj);
            // A null conversion result falls back to the default colour, with all four channels
            // zero.
            if (clr == null)
            {
                return default(System.Windows.Media.Color);
            }

            return (System.Windows.Media.Color)clr;
        }

        public static System.Windows.Media.Brush ToBrush(this System.Windows.Media.Color obj)
        {
            return new System.Windows.Media.SolidColorBrush(obj);
        }

        public static System.Windows.Media.SolidColorBrush ToBrush(this System.Drawing.Color obj)
        {
            // Alpha is copied along with the three channels, so transparency survives the
            // conversion.
            return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(obj.A, obj.R, obj.G, obj.B));
        }

        public static System.Windows.Media.Color ToMediaColor(this System.Drawing.Color obj)
        {
            return System.Windows.Media.Color.FromArgb(obj.A, obj.R, obj.G, obj.B);
        }

        public static System.Drawing.Color ToDrawingColor(this System.Windows.Media.Color obj)
        {
            return System.Drawing.Color.FromArgb(obj.A, obj.R, obj.G, obj.B);
        }

        public static System.Drawing.Color AdjustBrightness(System.Drawing.Color color, float factor)
        {
            float r = color.R * factor;
            float g = color.G * factor;
            float b = color.B * factor;
            // Only values above 255 are clamped, and fractions are truncated. Alpha is unchanged.
            // For example, (200,100,50) with factor 1.5 gives (255,150,75).
            return System.Drawing.Color.FromArgb(color.A, r > 255 ? 255 : (int)r, g > 255 ? 255 : (int)g, b > 255 ? 255 : (int)b);
        }
    }
}
