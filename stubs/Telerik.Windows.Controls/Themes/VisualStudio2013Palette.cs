// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the colours and font of the
// VisualStudio2013 theme. The preset colours here are this stand-in's own choice.
namespace Telerik.Windows.Controls
{
    using System.Windows.Media;

    /// <summary>
    /// Colours and font the VisualStudio2013 theme draws with.
    /// </summary>
    public class VisualStudio2013Palette
    {
        /// <summary>
        /// The colour variations of the theme.
        /// </summary>
        public enum ColorVariation
        {
            /// <summary>Light.</summary>
            Light,

            /// <summary>Dark.</summary>
            Dark,

            /// <summary>Blue.</summary>
            Blue,
        }

        /// <summary>
        /// The palette in use.
        /// </summary>
        public static VisualStudio2013Palette Palette { get; } = new VisualStudio2013Palette();

        /// <summary>
        /// Background colour.
        /// </summary>
        public Color MainColor { get; set; }

        /// <summary>
        /// Text colour.
        /// </summary>
        public Color MarkerColor { get; set; }

        /// <summary>
        /// Border colour.
        /// </summary>
        public Color BasicColor { get; set; }

        /// <summary>
        /// Colour of disabled borders.
        /// </summary>
        public Color ComplementaryColor { get; set; }

        /// <summary>
        /// Accent colour.
        /// </summary>
        public Color AccentColor { get; set; }

        /// <summary>
        /// Main accent colour.
        /// </summary>
        public Color AccentMainColor { get; set; }

        /// <summary>
        /// Font of the controls.
        /// </summary>
        public FontFamily FontFamily { get; set; } = new FontFamily("Segoe UI");

        /// <summary>
        /// Sets the palette's colours to a variation.
        /// </summary>
        public static void LoadPreset(ColorVariation variation)
        {
            var palette = Palette;
            switch (variation)
            {
                case ColorVariation.Dark:
                    Set(palette, "#FF2D2D30", "#FFF1F1F1", "#FF3F3F46", "#FF333337", "#FF007ACC", "#FF1C97EA");
                    break;
                case ColorVariation.Blue:
                    Set(palette, "#FFCFD6E5", "#FF1E1E1E", "#FF8E9BBC", "#FFBCC7D8", "#FF3399FF", "#FFFFF29D");
                    break;
                default:
                    Set(palette, "#FFF5F5F5", "#FF1E1E1E", "#FFCCCEDB", "#FFE0E3E6", "#FF007ACC", "#FF3399FF");
                    break;
            }
        }

        private static void Set(VisualStudio2013Palette palette, string main, string marker, string basic, string complementary, string accent, string accentMain)
        {
            palette.MainColor = (Color)ColorConverter.ConvertFromString(main);
            palette.MarkerColor = (Color)ColorConverter.ConvertFromString(marker);
            palette.BasicColor = (Color)ColorConverter.ConvertFromString(basic);
            palette.ComplementaryColor = (Color)ColorConverter.ConvertFromString(complementary);
            palette.AccentColor = (Color)ColorConverter.ConvertFromString(accent);
            palette.AccentMainColor = (Color)ColorConverter.ConvertFromString(accentMain);
        }
    }
}
