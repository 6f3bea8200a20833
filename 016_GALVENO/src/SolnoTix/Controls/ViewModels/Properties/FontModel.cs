/*
 * Mutable font description for property editors: family, weight, size, style, stretch, color and
 * decorations.
 */
#region using

using System.Windows;
using System.Windows.Media;
using SolnoTix.Controls.Helpers;

#endregion

namespace SolnoTix.Controls.ViewModels.Properties
{
    public class FontModel
    {
        /// <summary>
        /// Starts as an empty collection, so Decorations is non-null until a caller assigns null.
        /// </summary>
        private TextDecorationCollection _decorations = new TextDecorationCollection();

        public FontFamily Family { get; set; }
        public FontWeight Weight { get; set; }
        public double Size { get; set; }
        public FontStyle Style { get; set; }

        public Color Color { get; set; }
        /// <summary>
        /// Converted with ToBrush on every read, so it follows later Color changes.
        /// </summary>
        public Brush Brush { get { return Color.ToBrush(); } }

        public TextDecorationCollection Decorations { get { return _decorations; } set { _decorations = value; } }
        public FontStretch Stretch { get; set; }

    }
}
