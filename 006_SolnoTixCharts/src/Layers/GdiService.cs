/*
 * Hands out GDI+ brushes, pens and fonts from caches keyed by the values that describe them, so
 * repeated requests for the same color, dash style, width, family, size or style return the same
 * object. Every public Create method funnels into one of three private get-or-create helpers,
 * which build their nested dictionaries on demand. Callers therefore share cached objects:
 * disposing or changing one affects every later caller that asks for the same key. A lazily
 * created shared instance is exposed through Instance, next to a color-lightening helper and a
 * polyline-to-path conversion.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using GALVENO.UI.Helpers;
using SolnoTix.Algo.Enums;
using SolnoTix.Charts.Helpers;
using SolnoTix.Charts.Interfaces;
using SolnoTix.Charts.Templates.Interfaces;

namespace SolnoTix.Charts.Layers
{
    public class GdiService : IGdiService
    {
        #region Fields

        /// <summary>
        /// Lock object used only while the shared instance is first created.
        /// </summary>
        private static readonly object SynchRoot = new object();
        private static IGdiService _instance;

        /// <summary>
        /// Keyed by Color.ToArgb, so colors with equal channels share one brush whatever their
        /// names are.
        /// </summary>
        private readonly Dictionary<int, SolidBrush> _solidBrushes = new Dictionary<int, SolidBrush>();

        // dictionary<ColorValue, dictionary<DashStyle, dictionary<Width, Pen>>>
        private readonly Dictionary<int, Dictionary<DashStyle, Dictionary<int, Pen>>> _pens =
            new Dictionary<int, Dictionary<DashStyle, Dictionary<int, Pen>>>();

        /// <summary>
        /// Nested as family, then size, then style. Each FontInfo keeps the Font together with its
        /// Height, which is read once when the font is created.
        /// </summary>
        private readonly Dictionary<string, Dictionary<int, Dictionary<FontStyle, FontInfo>>>
            _fonts = new Dictionary<string, Dictionary<int, Dictionary<FontStyle, FontInfo>>>();

        /// <summary>
        /// Fraction, in percent, of the remaining distance to white that light colors move, as
        /// worked through in CalculateComponent.
        /// </summary>
        private const int LightPersent = 25;

        #endregion

        /// <summary>
        /// Double-checked creation. The outer null test skips the lock once the instance exists.
        /// The inner test stops two threads that both saw null from each creating an instance.
        /// </summary>
        public static IGdiService Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (SynchRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new GdiService();
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Adds a segment between each consecutive pair of points, then CloseFigure joins the last
        /// point back to the first. For 3 points that gives 2 segments plus the closing edge. With
        /// fewer than two points no segment is added. The path is new on every call and is not
        /// cached.
        /// </summary>
        public GraphicsPath ToLinePath(PointF[] p)
        {
            var path = new GraphicsPath();
            path.StartFigure();
            for (int i = 0; i < (p.Length - 1); i++)
            {
                path.AddLine(p[i], p[i + 1]);
            }
            path.CloseFigure();
            return path;
        }

        #region IGdiService Members

        public Brush CreateBrush(OutputColor color)
        {
            return GetOrCreateSolidBrush(color.ToColor());
        }

        public Pen CreatePen(OutputColor color)
        {
            return GetOrCreatePen(color.ToColor());
        }

        public Pen CreatePen(Color color, DashStyle style, int width)
        {
            return GetOrCreatePen(color, style, width);
        }

        public Font CreateFont(IFontTemplate font)
        {
            return GetFontInfo(font).Font;
        }

        public FontInfo GetFontInfo(IFontTemplate font)
        {
            return GetOrCreateFont(font.Family, font.Size, GetFontStyle(font));
        }

        public Brush CreateBrush(IFontTemplate template)
        {
            return CreateBrush(template.Color);
        }

        public Brush CreateBrush(Color color)
        {
            return GetOrCreateSolidBrush(color);
        }

        /// <summary>
        /// Lightens the color by LightPersent and returns a solid pen of the given width from the
        /// shared pen cache.
        /// </summary>
        public Pen CreateLightPen(Color color, int width)
        {
            return GetOrCreatePen(ToLightColor(color, LightPersent), DashStyle.Solid, width);
        }

        public Pen CreatePen(Color color)
        {
            return GetOrCreatePen(color);
        }

        public Pen CreatePen(Color color, DashStyle style)
        {
            return GetOrCreatePen(color, style);
        }

        public Pen CreatePen(Color color, int width)
        {
            return GetOrCreatePen(color, DashStyle.Solid, width);
        }

        public Pen CreatePen(ILineTemplate template)
        {
            return GetOrCreatePen(template.Color, template.Style, template.Width);
        }

        #endregion

        public static Color ToLightColor(Color color)
        {
            return ToLightColor(color, LightPersent);
        }

        /// <summary>
        /// Alpha is forced to 255, so any transparency in the input is dropped.
        /// </summary>
        private static Color ToLightColor(Color color, int lightPersent)
        {
            return Color.FromArgb(255,
                                  CalculateComponent(color.R, lightPersent),
                                  CalculateComponent(color.G, lightPersent),
                                  CalculateComponent(color.B, lightPersent));
        }

        /// <summary>
        /// Used for the G and B channels as well, despite the parameter name. A positive percent
        /// moves the channel toward 255 by that share of the gap: 100 at 25 gives 100 + trunc(155 *
        /// 0.25) = 138. A negative percent darkens instead: 200 at -25 gives 200 + trunc(-50) =
        /// 150. Zero returns the channel unchanged.
        /// </summary>
        private static int CalculateComponent(int red, int lightPersent)
        {
            if (lightPersent > 0)
            {
                return red + (int)System.Math.Truncate((255 - red) * (lightPersent / 100d));
            }

            return red + (int)System.Math.Truncate((red) * (lightPersent / 100d));
        }

        /// <summary>
        /// ORs a flag onto Regular for each set template option, so a bold italic template yields
        /// Bold | Italic.
        /// </summary>
        private static FontStyle GetFontStyle(IFontTemplate font)
        {
            var fontStyle = FontStyle.Regular;

            if (font.IsBold)
            {
                fontStyle |= FontStyle.Bold;
            }
            if (font.IsUnderlined)
            {
                fontStyle |= FontStyle.Underline;
            }
            if (font.IsItalic)
            {
                fontStyle |= FontStyle.Italic;
            }
            if (font.IsStrikedOut)
            {
                fontStyle |= FontStyle.Strikeout;
            }

            return fontStyle;
        }

        /// <summary>
        /// Creates any missing family and size levels first, then builds the font only when the
        /// style is absent, so each combination is created once.
        /// </summary>
        private FontInfo GetOrCreateFont(string fontFamily, int size, FontStyle style)
        {
            if (!_fonts.ContainsKey(fontFamily))
            {
                _fonts.Add(fontFamily, new Dictionary<int, Dictionary<FontStyle, FontInfo>>());
            }

            var fontGroup = _fonts[fontFamily];

            if (!fontGroup.ContainsKey(size))
            {
                fontGroup.Add(size, new Dictionary<FontStyle, FontInfo>());
            }

            var fontSizeGroup = fontGroup[size];

            if (!fontSizeGroup.ContainsKey(style))
            {
                var fontInfo = new FontInfo{Font = FontHelper.CreateFont(fontFamily, size, style)};
                fontInfo.Height = fontInfo.Font.Height;

                fontSizeGroup.Add(style, fontInfo);
            }

            return fontSizeGroup[style];
        }

        /// <summary>
        /// ToArgb is used as the key instead of Color itself. Color equality also compares names,
        /// so a named color and FromArgb with the same channels would otherwise get separate
        /// brushes.
        /// </summary>
        private Brush GetOrCreateSolidBrush(Color color)
        {
            var key = color.ToArgb();

            SolidBrush brush;
            if (!_solidBrushes.TryGetValue(key, out brush))
            {
                brush = new SolidBrush(color);
                _solidBrushes.Add(key, brush);
            }

            return brush;
        }

        /// <summary>
        /// Defaults give a solid pen one unit wide. The cache runs color, then dash style, then
        /// width, and each level is created on first use.
        /// </summary>
        private Pen GetOrCreatePen(Color color, DashStyle style = DashStyle.Solid, int width = 1)
        {
            var colorKey = color.ToArgb();
            if (!_pens.ContainsKey(colorKey))
            {
                _pens.Add(colorKey, new Dictionary<DashStyle, Dictionary<int, Pen>>());
            }

            var penGroup = _pens[colorKey];
            if (!penGroup.ContainsKey(style))
            {
                penGroup.Add(style, new Dictionary<int, Pen>());
            }

            var widthGroup = penGroup[style];
            if (!widthGroup.ContainsKey(width))
            {
                var pen = new Pen(color)
                {
                    DashStyle = style,
                    Width = width,
                };

                widthGroup.Add(width, pen);
            }

            return widthGroup[width];
        }
    }
}
