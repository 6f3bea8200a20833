/*
 * Picks a display name for a WPF Typeface from its localized FaceNames: first the current UI
 * culture, then en-us, then the first entry the dictionary enumerates. A null typeface or empty
 * FaceNames yields null.
 */
using System.Globalization;
using System.Windows.Markup;
using System.Windows.Media;

namespace SolnoTix.UI.ViewModels.Properties.Helpers
{
    public static class TypefaceExtensions
    {
        public static string Name(this Typeface typeface)
        {
            if (typeface == null) return null;
            var faceNames = typeface.FaceNames;
            if (faceNames.Count == 0) return null;
            string name;
            if (faceNames.TryGetValue(XmlLanguage.GetLanguage(CultureInfo.CurrentUICulture.IetfLanguageTag), out name)) return name;
            if (faceNames.TryGetValue(XmlLanguage.GetLanguage("en-us"), out name)) return name;
            foreach (var fn in faceNames)
            {
                name = fn.Value;
                break;
            }
            return name;
        }
    }
}
