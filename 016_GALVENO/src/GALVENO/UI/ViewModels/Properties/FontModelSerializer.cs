/*
 * Converts a FontModel to and from an XML element named Font that holds color, family, style,
 * weight, stretch, size and four boolean decoration flags. ToObject reads leniently: each value
 * goes through ExtractElementValue, which turns a missing or unconvertible element into the type's
 * default. Style, weight and stretch are applied only when their converters return a value. A null
 * model is written as an empty Font element, and ToObject returns null for an empty one, so null
 * round-trips as null.
 */
using System.Linq;
using System;
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;
using GALVENO.UI.Helpers;

namespace GALVENO.UI.ViewModels.Properties
{
    public static class FontModelSerializer
    {
        //--------------------------------------------------------------------------------------------------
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

        //--------------------------------------------------------------------------------------------------
        public static XElement ToXml(FontModel model)
            //--------------------------------------------------------------------------------------------------
        {
            if (model == null)
                return new XElement(FontKey);
            // Decorations shrink to one flag per location: several decorations at the same
            // location collapse into a single true, and nothing besides Location is written.
            return new XElement(FontKey,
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
                    new XElement(UnderlineKey, model.Decorations.Any(d => d.Location == TextDecorationLocation.Underline))
                    ));
        }

        //--------------------------------------------------------------------------------------------------
        public static FontModel ToObject(XContainer element)
            //--------------------------------------------------------------------------------------------------
        {
            // Expects the container that holds the Font element, not the Font element itself;
            // given the Font element, this finds no child named Font and returns null.
            var root = element?.Element(FontKey);

            // An element with no children, as ToXml writes for a null model, also yields null.
            if (root == null || !root.Elements().Any())
                return null;

            var fontModel = new FontModel
            {
                Color = ColorHelper.ToColor(ExtractElementValue<string>(root, ColorKey)),
                Family = FontHelper.CreateFontFamily(ExtractElementValue<string>(root, FamilyKey)),
            };

            // Style and weight keep FontModel's initial values when the converter returns null.
            var style = (FontStyle?)new FontStyleConverter().ConvertFromString(ExtractElementValue<string>(root, StyleKey));
            if (style != null)
            {
                fontModel.Style = (FontStyle)style;
            }
            var weight = (FontWeight?)new FontWeightConverter().ConvertFromString(ExtractElementValue<string>(root, WeightKey));
            if (weight != null)
            {
                fontModel.Weight = (FontWeight) weight;
            }
            var stretchText = ExtractElementValue<string>(root, StretchKey);
            // The text is checked for null before converting, so a missing Stretch element leaves
            // the initial stretch.
            if (stretchText != null)
            {
                var stretch = (FontStretch?)new FontStretchConverter().ConvertFromString(stretchText);
                if (stretch != null)
                {
                    fontModel.Stretch = (FontStretch)stretch;
                }
            }
            // A missing or unparsable Size becomes 0 and does not keep any initial value.
            fontModel.Size = ExtractElementValue<float>(root, SizeKey);
            

            // Without a Decorations element, the font is returned with no decorations added.
            var decorationsElement = root.Element(DecorationsKey);
            if (decorationsElement == null)
                return fontModel;

            // Each flag is looked up by name, so the order here need not match ToXml; a missing or
            // non-boolean flag reads as false and adds nothing.
            if (ExtractElementValue<bool>(decorationsElement, StrikeOutKey))
            {
                fontModel.Decorations.Add(new TextDecoration {Location = TextDecorationLocation.Strikethrough});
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

        //--------------------------------------------------------------------------------------------------
        private static T ExtractElementValue<T>(XContainer root, string name)
        //--------------------------------------------------------------------------------------------------
        {
            // A null container gives the default: null for string, 0 for float, false for bool.
            if (root == null)
                return default(T);
            // Only the first element with this name is read; later duplicates are ignored.
            var xElement = root.Elements(name).FirstOrDefault();
            try
            {
                // Convert.ChangeType parses the text with the current culture; any failure, such
                // as "abc" for float, is caught and turned into the default.
                return xElement != null ? (T) Convert.ChangeType(xElement.Value, typeof (T)) : default(T) ;
            }
            catch (Exception)
            {
                return default(T);
            }
        }
    }
}
