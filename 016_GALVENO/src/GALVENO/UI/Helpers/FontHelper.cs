/*
 * Creates GDI+ fonts and WPF font families and falls back when a requested family is missing. A
 * family counts as present only if System.Drawing can build it and it supports the requested
 * style. The fallback tries a fixed list of preferred names in order, then every system font
 * family, and throws if none fits.
 */
namespace GALVENO.UI.Helpers
{
    using System;
    using System.Drawing;
    using System.Windows.Media;
    using FontFamily = System.Windows.Media.FontFamily;

    public static class FontHelper
    {
        /// <summary>
        /// Tried in this order before any other system family; the first one installed with the
        /// style wins.
        /// </summary>
        private static readonly string[] SubstitutionFontFamilyNames = new [] {
            "Arial",
            "Segoe UI",
            "Consolas",
            "Microsoft Sans Serif",
            "Microsoft YaHei"
        };

        /// <summary>
        /// Fallback for CreateFontFamily only, built on the first miss and then reused for every
        /// later missing family.
        /// </summary>
        private static FontFamily _substitutionFontFamily;

        public static Font CreateFont(string family, float size, FontStyle style = FontStyle.Regular)
        {
            if (!DoesFontExist(family, style))
            {
                // The fallback is looked up again on each call and depends on style, so a missing
                // bold family may fall back to a different name than a missing regular one.
                return new Font(GetSubstitutionFontFamilyName(style), size, style);
            }
            return new Font(family, size, style);
        }

        public static FontFamily CreateFontFamily(string family)
        {
            if (DoesFontExist(family, FontStyle.Regular))
            {
                return new FontFamily(family);
            }
            if (_substitutionFontFamily != null)
            {
                return _substitutionFontFamily;
            }
            // Lookups of the fallback are always for Regular style, because this family is shared
            // by every caller of CreateFontFamily.
            _substitutionFontFamily = new FontFamily(
                GetSubstitutionFontFamilyName(FontStyle.Regular));
            return _substitutionFontFamily;
        }

        private static string GetSubstitutionFontFamilyName(FontStyle style)
        {
            foreach (var substitutionFontFamilyName in SubstitutionFontFamilyNames)
            {
                if (DoesFontExist(substitutionFontFamilyName, style))
                {
                    return substitutionFontFamilyName;
                }
            }

            // Reached only when no preferred name has the style; installed families are scanned in
            // their enumeration order.
            foreach (FontFamily ff in Fonts.SystemFontFamilies)
            {
                if (DoesFontExist(ff.Source, style))
                {
                    return ff.Source;
                }
            }
            throw new InvalidOperationException(@"No system fonts are avaliable");
        }

        private static bool DoesFontExist(string family, FontStyle style = FontStyle.Regular)
        {
            try
            {
                using (var f = new System.Drawing.FontFamily(family))
                {
                    return f.IsStyleAvailable(style);
                }
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

    }
}
