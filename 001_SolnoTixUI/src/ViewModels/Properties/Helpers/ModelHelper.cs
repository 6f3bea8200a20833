/*
 * Converts between drawing colors or font templates and the UI's ColorModel and FontModel, in both
 * directions. Colors go through ToMediaColor and ToDrawingColor.
 */
using System.Windows;
using GALVENO.UI.Helpers;
using GALVENO.UI.ViewModels.Properties;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.Charts.Templates.Implementation;

namespace SolnoTix.UI.ViewModels.Properties.Helpers
{
    public static class ModelHelper
    {

        /// <summary>
        /// A null nullable color gives a null model. Otherwise the call goes on to the non-nullable
        /// overload.
        /// </summary>
        public static ColorModel ToModel(this System.Drawing.Color? color)
        {
            if (color == null) return null;
            return ToModel(color.Value);
        }

        public static ColorModel ToModel(this System.Drawing.Color color)
        {
            return new ColorModel {Color = color.ToMediaColor()};
        }

        /// <summary>
        /// A null template gives null. Each strikethrough or underline flag adds one
        /// TextDecoration, and bold and italic map to Bold or Normal and Italic or Normal.
        /// </summary>
        public static FontModel ToFontModel(this IFontTemplate obj)
        {
            if (obj == null) return null;
            var decorations = new TextDecorationCollection();
            if (obj.IsStrikedOut)
                decorations.Add(new TextDecoration {Location = TextDecorationLocation.Strikethrough});
            if (obj.IsUnderlined)
                decorations.Add(new TextDecoration {Location = TextDecorationLocation.Underline});
            var fontModel = new FontModel
            {
                Color = obj.Color.ToMediaColor(),
                Family = FontHelper.CreateFontFamily(obj.Family),
                Size = obj.Size,
                Weight = obj.IsBold ? FontWeights.Bold : FontWeights.Normal,
                Style = obj.IsItalic ? FontStyles.Italic : FontStyles.Normal,
                Decorations = decorations
            };
            return fontModel;
        }

        /// <summary>
        /// This is the reverse mapping. Convert.ToInt32 rounds the size to the nearest integer,
        /// with halves going to the even value (12.5 gives 12, 13.5 gives 14). Only exactly Bold
        /// counts as bold, so SemiBold gives false.
        /// </summary>
        public static FontTemplate ToFontTemplate(this FontModel obj)
        {
            if (obj == null) return null;
            var family = obj.Family;
            var fontTemplate = new FontTemplate
            {
                Color = obj.Color.ToDrawingColor(),
                Family = family.Source,
                Size = System.Convert.ToInt32(obj.Size),
                IsBold = obj.Weight == FontWeights.Bold,
                IsItalic = obj.Style == FontStyles.Italic,
                IsStrikedOut = System.Linq.Enumerable.Any(obj.Decorations, d => d.Location == TextDecorationLocation.Strikethrough),
                IsUnderlined = System.Linq.Enumerable.Any(obj.Decorations, d => d.Location == TextDecorationLocation.Underline),
            };
            return fontTemplate;
        }
    }
}
