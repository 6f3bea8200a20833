/*
 * Loads a TrueType font embedded as an application resource into a private font collection and
 * builds three fonts of that family at 12, 24 and 36 points. All of this happens once, in the
 * static constructor. LoadFont has to run before Families[0] is read. ToFont hands out one of the
 * three shared font instances for a SymbolSize.
 */
using System;
using System.Drawing.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using SolnoTix.Algo.Enums;
using FontFamily = System.Drawing.FontFamily;

namespace SolnoTix.Charts.ChartObjects.Constants
{
    public static class SymbolConstants
    {
        /// <summary>
        /// Gets the padding of the symbol content.
        /// </summary>
        public static readonly int ContentPadding = 3;

        /// <summary>
        /// Holds the single memory font from which the three size fonts are created.
        /// </summary>
        private static readonly PrivateFontCollection FontCollection = new PrivateFontCollection();

        private static readonly System.Drawing.Font SmallSizeFont;

        private static readonly System.Drawing.Font NormalSizeFont;

        private static readonly System.Drawing.Font BidSizeFont;

        static SymbolConstants()
        {
            LoadFont();

            // The first family is the one coming from the font that LoadFont has just added.
            var fontFamily = FontCollection.Families[0];
            SmallSizeFont = new System.Drawing.Font(fontFamily, 12);
            NormalSizeFont = new System.Drawing.Font(fontFamily, 24);
            BidSizeFont = new System.Drawing.Font(fontFamily, 36);
        }

        /// <summary>
        /// Converts symbol size enumeration to font.
        /// </summary>
        /// <param name="size">Size of the symbol.</param>
        /// <returns>Font.</returns>
        public static System.Drawing.Font ToFont(this SymbolSize size)
        {
            // Small maps to 12 points and Normal to 24. Any other enum value falls through to the
            // 36-point font.
            if (size == SymbolSize.Small)
            {
                return SmallSizeFont;
            }

            if (size == SymbolSize.Normal)
            {
                return NormalSizeFont;
            }

            return BidSizeFont;
        }

        private static void LoadFont()
        {
            var bytes = GetFontBytes();
            // AddMemoryFont takes a pointer and a length, so the managed bytes are first copied
            // into an unmanaged block of the same size.
            var data = Marshal.AllocHGlobal(bytes.Length);
            Marshal.Copy(bytes, 0, data, bytes.Length);

            FontCollection.AddMemoryFont(data, bytes.Length);
        }

        private static byte[] GetFontBytes()
        {
            // The font is read from a pack URI inside the SolnoTix.UI assembly. When no resource
            // is found, an empty array is returned.
            var info = System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/SolnoTix.UI;component/Themes/Fonts/SymbolsFont.ttf"));
            if (info == null)
            {
                return new byte[0];
            }

            var resStream = info.Stream;

            // The resource stream's length is not used; the whole stream is gathered into a memory
            // stream and returned as one array.
            using (var output = new MemoryStream())
            {
                var bytes = new byte[1024];
                int read;

                // Copies in 1 KB chunks until the stream is at its end.
                while ((read = resStream.Read(bytes, 0, bytes.Length)) > 0)
                {
                    output.Write(bytes, 0, read);
                }

                return output.ToArray();
            }
        }
    }
}
