/*
 * Converts System.Drawing colors to hex strings and back, with an empty string standing for a
 * missing nullable color.
 */
using System.Drawing;

namespace SolnoTix.Charts.Helpers
{
    public static class SerializationHelper
    {
        public static string ToSerializableString(this Color color)
        {
            // Opaque colors drop the alpha byte: R=255, G=128, B=0 gives #FF8000; with A=128 it
            // gives #80FF8000.
            return color.A == 255 ? "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2")
                                     : "#" + color.A.ToString("X2") + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
        }

        public static string ToSerializableString(this Color? color)
        {
            return color.HasValue ? color.Value.ToSerializableString() : string.Empty;
        }

        public static Color ToColor(this string value)
        {
            return ColorTranslator.FromHtml(value);
        }

        public static Color? ToNullableColor(this string value)
        {
            // Null or empty text maps back to null.
            if (!string.IsNullOrEmpty(value))
            {
                return value.ToColor();
            }
            return null;
        }

    }
}
