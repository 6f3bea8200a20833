// Stand-in for Telerik UI for WPF (Telerik.Windows.Controls): the colours and fonts of the
// Office2013 theme. The preset colours here are this stand-in's own choice.
namespace Telerik.Windows.Controls
{
    using System.Windows.Media;

    /// <summary>
    /// Colours and fonts the Office2013 theme draws with.
    /// </summary>
    public class Office2013Palette
    {
        /// <summary>
        /// The colour variations of the theme.
        /// </summary>
        public enum ColorVariation
        {
            /// <summary>White.</summary>
            White,

            /// <summary>Light grey.</summary>
            LightGray,

            /// <summary>Dark grey.</summary>
            DarkGray,
        }

        /// <summary>
        /// The palette in use.
        /// </summary>
        public static Office2013Palette Palette { get; } = new Office2013Palette();

        /// <summary>
        /// Background colour.
        /// </summary>
        public Color MainColor { get; set; }

        /// <summary>
        /// Text colour.
        /// </summary>
        public Color InvertedColor { get; set; }

        /// <summary>
        /// Border colour.
        /// </summary>
        public Color HighDarkColor { get; set; }

        /// <summary>
        /// Colour of disabled borders.
        /// </summary>
        public Color MediumDarkColor { get; set; }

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
        /// Smallest font size.
        /// </summary>
        public double FontSizeXXS { get; set; } = 10;

        /// <summary>
        /// Extra small font size.
        /// </summary>
        public double FontSizeXS { get; set; } = 12;

        /// <summary>
        /// Small font size.
        /// </summary>
        public double FontSizeS { get; set; } = 13;

        /// <summary>
        /// Normal font size.
        /// </summary>
        public double FontSize { get; set; } = 14;

        /// <summary>
        /// Large font size.
        /// </summary>
        public double FontSizeL { get; set; } = 15;

        /// <summary>
        /// Extra large font size.
        /// </summary>
        public double FontSizeXL { get; set; } = 16;

        /// <summary>
        /// Sets the palette's colours to a variation.
        /// </summary>
        public static void LoadPreset(ColorVariation variation)
        {
            var palette = Palette;
            var main = variation == ColorVariation.DarkGray ? "#FFC6C6C6" : variation == ColorVariation.LightGray ? "#FFF3F3F3" : "#FFFFFFFF";
            palette.MainColor = (Color)ColorConverter.ConvertFromString(main);
            palette.InvertedColor = Colors.Black;
            palette.HighDarkColor = (Color)ColorConverter.ConvertFromString("#FFABABAB");
            palette.MediumDarkColor = (Color)ColorConverter.ConvertFromString("#FFC6C6C6");
            palette.AccentColor = (Color)ColorConverter.ConvertFromString("#FF0072C6");
            palette.AccentMainColor = (Color)ColorConverter.ConvertFromString("#FF2A8DD4");
        }
    }
}
