/*
 * Converts the lines of a multi-line chart object to an ordered list of ExtendedLevelLineModel for
 * editing, and back again. The first model is always the major line, and the rest are the minor
 * lines in order, named with a localized word and a number starting at 1. When reading, each null
 * field on the object falls back to the matching field of the template. When writing back, the
 * model values, including nulls, are copied as they stand.
 */
using System.Collections.Generic;
using System.Linq;

using IxneDor.Interfaces.Localization;

using SolnoTix.Charts.ChartObjects.Implementations;
using SolnoTix.Charts.Templates.ChartObjects;
using SolnoTix.Charts.Templates.Interfaces.ChartObjects;

namespace SolnoTix.UI.ViewModels.Properties.Helpers
{
    public static class FibonacciObjectBaseExtensions
    {
        public static IEnumerable<ExtendedLevelLineModel> ToModels(this MultiLineObjectBase fibonacciObject, ILocalizationProvider localizationProvider, IFibonacciObjectTemplate template)
        {
            // The major line is placed first, and FromModels depends on that position to tell it
            // apart from the minor lines.
            var result =
                new[] { fibonacciObject.MajorLine.ToModel(localizationProvider.GetString("ChartTemplateProperty_ChartObjects_MajorLine"), template) }
                    .Concat(fibonacciObject.MinorLines.ToModels(localizationProvider, template));

            return result.ToArray();
        }

        public static void FromModels(this MultiLineObjectBase fibonacciObject, IEnumerable<ExtendedLevelLineModel> models, IFibonacciObjectTemplate template)
        {
            // First throws on an empty sequence, so the models must contain at least the major
            // line; every later model becomes a minor line.
            var majorModel = models.First();

            fibonacciObject.MajorLine = majorModel.ToLevelLine();
            fibonacciObject.MinorLines = models.Skip(1).Select((o, index) => o.ToExtendedLevelLine()).ToArray();
        }

        /// <summary>
        /// The parameter order differs from the LevelLine overload (template, then name), and the
        /// overload is chosen by the line's type.
        /// </summary>
        private static ExtendedLevelLineModel ToModel(this ExtendedLevelLine line, IExtendedLevelLineTemplate template, string name)
        {
            return new ExtendedLevelLineModel
            {
                Name = name,
                Visibility = line.Visibility ?? template.Visibility,
                IsVisibilityEnabled = true,
                Value = line.Value ?? template.Value,
                IsValueEnabled = true,
                Color = line.Color ?? template.Color,
                Width = line.Width ?? template.Width,
                Style = line.Style ?? template.Style,
            };
        }

        private static ExtendedLevelLineModel ToModel(this LevelLine line, string name, IFibonacciObjectTemplate template)
        {
            // The major line has no level value and is always visible, so both flags disable
            // editing of those fields.
            return new ExtendedLevelLineModel
            {
                Name = name,
                Visibility = true,
                IsVisibilityEnabled = false,
                Value = null,
                IsValueEnabled = false,
                Color = line.Color ?? template.MajorLine.Color,
                Width = line.Width ?? template.MajorLine.Width,
                Style = line.Style ?? template.MajorLine.Style
            };
        }

        private static ExtendedLevelLine ToExtendedLevelLine(this ExtendedLevelLineModel model)
        {
            return new ExtendedLevelLine
                {
                    Color = model.Color,
                    Style = model.Style,
                    Width = model.Width.HasValue ? (int?) model.Width.Value : null,
                    Visibility = model.Visibility,
                    Value = model.Value
                };
        }

        private static LevelLine ToLevelLine(this ExtendedLevelLineModel model)
        {
            return new LevelLine
                       {
                           Color = model.Color,
                           Style = model.Style,
                           Width = model.Width.HasValue ? (int?)model.Width.Value : null,
                       };
        }

        private static IEnumerable<ExtendedLevelLineModel> ToModels(this IEnumerable<ExtendedLevelLine> lines, ILocalizationProvider localizationProvider, IFibonacciObjectTemplate template)
        {
            // In each call, i - 1 is read before i++ runs, because C# evaluates arguments left to
            // right. The first line therefore uses template.MinorLines[0] and is named with the
            // localized word plus 1. The template needs an entry for every minor line. ToArray
            // runs the counter once per call.
            int i = 1;
            string lineText = localizationProvider.GetString("ChartTemplateProperty_ChartObjects_Line");
            return lines.Select(line => line.ToModel(template.MinorLines[i-1], string.Format("{0} {1}", lineText, i++))).ToArray();
        }
    }
}
