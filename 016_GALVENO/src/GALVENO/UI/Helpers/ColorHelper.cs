namespace GALVENO.UI.Helpers
{
    using System;
    using System.Drawing;
    using System.Windows.Media;

    public static class ColorHelper
    {
        /// <summary>
        /// Returns a System.Drawing.Color with the specified transparency.
        /// </summary>
        /// <param name="color">Color for transparency</param>
        /// <param name="transparency">The transparency to apply in percents. Must be between 0 and 100.</param>
        /// <returns>The System.Drawing.Color with the specified transparency</returns>
        public static System.Drawing.Color SetTransparency(this System.Drawing.Color color, int transparency)
        {
            if (transparency < 0 || transparency > 100)
            {
                throw new ArgumentOutOfRangeException("transparency");
            }

            // Integer maths maps 0% to alpha 255 and 100% to alpha 0. Example: 50% gives 255 - 127
            // = 128.
            return System.Drawing.Color.FromArgb(
                    255 - (255 * transparency / 100),
                    color);
        }

        public static System.Windows.Media.Color Inverse(this System.Windows.Media.Color color)
        {
            var result = System.Windows.Media.Color.FromArgb(
                color.A,
                (byte)(255 - color.R),
                (byte)(255 - color.G),
                (byte)(255 - color.B));
            // When the inverse lies within 80 on average of the original (mid greys such as 128
            // give 127), each channel is lightened by 80 instead. Channels above 175 are capped
            // at 255.
            if ((Math.Abs(color.R - result.R) + Math.Abs(color.B - result.B) + Math.Abs(color.G - result.G)) / 3 > 80)
            {
                return result;
            }
            return System.Windows.Media.Color.FromArgb(
                color.A,
                (byte)Math.Min(255, 80 + color.R),
                (byte)Math.Min(255, 80 + color.G),
                (byte)Math.Min(255, 80 + color.B));
        }

        public static System.Drawing.Color Inverse(this System.Drawing.Color color)
        {
            var result = System.Drawing.Color.FromArgb(
                color.A,
                (byte)(255 - color.R),
                (byte)(255 - color.G),
                (byte)(255 - color.B));
            // Same rule as the WPF overload. Channels above 175 are capped at 255 when 80 is added.
            if ((Math.Abs(color.R - result.R) + Math.Abs(color.B - result.B) + Math.Abs(color.G - result.G)) / 3 > 80)
            {
                return result;
            }
            return System.Drawing.Color.FromArgb(
                color.A,
                (byte)Math.Min(255, 80 + color.R),
                (byte)Math.Min(255, 80 + color.G),
                (byte)Math.Min(255, 80 + color.B));
        }

        /// <summary>
        /// Converts string to Media.Color
        /// </summary>
        /// <param name="obj">String for converting</param>
        /// <returns></returns>
        public static System.Windows.Media.Color ToColor(this string obj)
        {
            var result = System.Windows.Media.ColorConverter.ConvertFromString(obj);
            // A string that ColorConverter cannot parse throws rather than returning null. The
            // default Color it falls back to is transparent black.
            return result == null ? new System.Windows.Media.Color() : (System.Windows.Media.Color)result;
        }

        /// <summary>
        /// Converts Media.Color to Media.Brush
        /// </summary>
        /// <param name="obj">Media.Color for converting</param>
        /// <returns></returns>
        public static System.Windows.Media.Brush ToBrush(this System.Windows.Media.Color obj)
        {
            return new SolidColorBrush(obj);
        }

        public static SolidColorBrush ToBrush(this System.Drawing.Color obj)
        {
            var mediaColor = System.Windows.Media.Color.FromArgb(obj.A, obj.R, obj.G, obj.B);
            return new SolidColorBrush(mediaColor);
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
            // A factor above 1 brightens and clamps at 255. A factor below 1 darkens. A negative
            // factor gives negative channels, which FromArgb rejects with an exception.
            float newR = color.R * factor;
            float newG = color.G * factor;
            float newB = color.B * factor;
            return System.Drawing.Color.FromArgb(
                color.A,
                (int)(newR > 255 ? 255 : newR),
                (int)(newG > 255 ? 255 : newG),
                (int)(newB > 255 ? 255 : newB));
        }
    }
}
