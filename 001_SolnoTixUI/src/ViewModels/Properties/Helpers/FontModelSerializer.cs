/*
 * Converts a FontModel to and from an XML element named "Font", which holds one child per font
 * attribute and a Decorations child with four boolean flags. ToXml writes each value as its text.
 * ToObject does not take the Font element itself: it takes a containing element and looks for a
 * Font child inside it, which matches how a wrapper named after a property key encloses the Font
 * element. Each child is read through ExtractElementValue, which turns a missing or unconvertible
 * value into the type's default rather than failing.
 */
namespace SolnoTix.UI.ViewModels.Properties.Helpers
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using System.Xml.Linq;

    using SolnoTix.Controls.Helpers;
    using SolnoTix.Controls.ViewModels.Properties;

    /// <summary>
    /// Service for serialize/deserialize font model to XML.
    /// </summary>
    public static class FontModelSerializer
    {
        private const string FontKey = "Font";
        private const string ColorKey = "Color";
        private const string FamilyKey = "Family";
        private const string StyleKey = "Style";
        private const string WeightKey = "Weight";
        private const string StretchKey = "Stretch";
        private const string SizeKey = "Size";
        private const string DecorationsKey = "Decorations";
        private const string StrikeOutKey = "StrikeOut";
        private const string UnderlineKey = "Underline";
        private const string OverlineKey = "Overline";
        private const string BaselineKey = "Baseline";

        /// <summary>
        /// Serialize font model to XML.
        /// </summary>
        public static XElement ToXml(FontModel model)
        {
            if (model == null)
            {
                // An empty Font element reads back as null in ToObject, because that method
                // rejects a Font element with no children.
                return new XElement(FontKey);
            }
            // Each decoration flag is true if any decoration at that location exists, so several
            // decorations at the same location collapse into a single flag.
            return new XElement(
                FontKey,
                new XElement(ColorKey, model.Color.ToString()),
                new XElement(FamilyKey, model.Family.Source),
                new XElement(StyleKey, model.Style.ToString()),
                new XElement(WeightKey, model.Weight.ToString()),
                new XElement(StretchKey, model.Stretch.ToString()),
                new XElement(SizeKey, model.Size.ToString()),
                new XElement(DecorationsKey,
                            new XElement(StrikeOutKey, model.Decorations.Any(d => d.Location == TextDecorationLocation.Strikethrough)),
                            new XElement(BaselineKey, model.Decorations.Any(d => d.Location == TextDecorationLocation.Baseline)),
                            new XElement(OverlineKey, model.Decorations.Any(d => d.Location == TextDecorationLocation.OverLine)),
                            new XElement(UnderlineKey, model.Decorations.Any(d => d.Location == TextDecorationLocation.Underline))));
        }

        /// <summary>
        /// De-serialize font model from XML.
        /// </summary>
        public static FontModel ToObject(XElement element)
        {
            if (element == null)
            {
                return null;
            }

            // The argument is expected to be the wrapper, so a Font element passed directly finds
            // no nested Font and yields null.
            var fontElement = element.Element(FontKey);
            if (fontElement == null || !fontElement.Elements().Any())
            {
                return null;
            }
            var fontModel = new FontModel
            {
                Color = ColorHelper.ToColor(ExtractElementValue<string>(fontElement, ColorKey)),
                Family = new FontFamily(ExtractElementValue<string>(fontElement, FamilyKey))
            };

            // The converters return object, so the result is cast only when it is non-null;
            // otherwise the FontModel keeps its own initial style or weight.
            var style = new FontStyleConverter().ConvertFromString(ExtractElementValue<string>(fontElement, StyleKey));
            if (style != null)
            {
                fontModel.Style = (FontStyle)style;
            }
            var fWeight = new FontWeightConverter().ConvertFromString(ExtractElementValue<string>(fontElement, WeightKey));
            if (fWeight != null)
            {
                fontModel.Weight = (FontWeight)fWeight;
            }
            // The stretch text is checked for null before conversion, so a missing Stretch element
            // leaves the model's stretch as initialised.
            var stretch = ExtractElementValue<string>(fontElement, StretchKey);
            if (stretch != null)
            {
                var fStretch = new FontStretchConverter().ConvertFromString(stretch);
                if (fStretch != null)
                {
                    fontModel.Stretch = (FontStretch)fStretch;
                }
            }
            // A missing or unparsable Size becomes 0, because ExtractElementValue falls back to
            // default(float).
            fontModel.Size = ExtractElementValue<float>(fontElement, SizeKey);
            var decorationsElement = fontElement.Element(DecorationsKey);
            // Without a Decorations element, the model keeps whatever decorations a new FontModel
            // starts with.
            if (decorationsElement == null)
            {
                return fontModel;
            }
            // Each flag is tested on its own, so the read order does not have to match the write
            // order in ToXml. A missing flag reads as false.
            if (ExtractElementValue<bool>(decorationsElement, StrikeOutKey))
            {
                fontModel.Decorations.Add(new TextDecoration { Location = TextDecorationLocation.Strikethrough });
            }
            if (ExtractElementValue<bool>(decorationsElement, OverlineKey))
            {
                fontModel.Decorations.Add(new TextDecoration { Location = TextDecorationLocation.OverLine });
            }
            if (ExtractElementValue<bool>(decorationsElement, BaselineKey))
            {
                fontModel.Decorations.Add(new TextDecoration { Location = TextDecorationLocation.Baseline });
            }
            if (ExtractElementValue<bool>(decorationsElement, UnderlineKey))
            {
                fontModel.Decorations.Add(new TextDecoration { Location = TextDecorationLocation.Underline });
            }
            return fontModel;
        }

        /// <summary>
        /// Takes the first child with the given name and converts its text with Convert.ChangeType.
        /// A null root, a missing child or a conversion exception gives default(T): null for
        /// string, 0 for float, false for bool. For example, "true" (as written for a bool)
        /// converts to true, and "abc" under Size gives 0.
        /// </summary>
        private static T ExtractElementValue<T>(XElement root, string name)
        {
            if (root == null)
            {
                return default(T);
            }
            var element = root.Elements(name).FirstOrDefault();
            try
            {
                return element != null ? (T)Convert.ChangeType(element.Value, typeof(T)) : default(T);
            }
            catch (Exception)
            {
                return default(T);
            }
        }
    }
}
