/*
 * Performs the same conversion between editing models and a chart object template. Unlike the
 * object version, template values are used directly with no fallback. Going back, each nullable
 * model field is read with .Value, so every field used must be set. Localized names come from the
 * registry's current provider at the time of each call.
 */
using System.Collections.Generic;
using System.Linq;

using IxneDor.Interfaces.Localization;

using SolnoTix.Charts.Templates.Implementation.ChartObjects;

using Microsoft.Practices.ServiceLocation;

using SolnoTix.Charts.Templates.Interfaces.ChartObjects;

namespace SolnoTix.UI.ViewModels.Properties.Helpers
{
    public static class MultiLineObjectTemplateExtensions
    {
        /// <summary>
        /// Resolved once through the service locator when the class is first used, so the locator
        /// must be configured before then.
        /// </summary>
        private static readonly ILocalizationRegistry LocalizationRegistry = ServiceLocator.Current.GetInstance<ILocalizationRegistry>();

        public static IEnumerable<ExtendedLevelLineModel> ToModels(this MultiLineObjectTemplate multiLineObject)
        {   var result =
                new[] { multiLineObject.MajorLine.ToModel(LocalizationRegistry.CurrentProvider.GetString("ChartTemplateProperty_ChartObjects_MajorLine")) }
                    .Concat(multiLineObject.MinorLines.ToModels());

            return result.ToArray();
        }

        public static void FromModels(this MultiLineObjectTemplate fibonacciObject, IEnumerable<ExtendedLevelLineModel> models)
        {
            // A null or empty model list leaves the template unchanged.
            if (models == null)
            {
                return;
            }

            var majorLineModel = models.FirstOrDefault();
            if (majorLineModel == null)
            {
                return;
            }
            fibonacciObject.MajorLine = majorLineModel.ToLevelLineTemplate();
            // Minor lines are chosen by reference, not by position: every model except the first
            // instance becomes a minor line, and any later occurrence of that same instance is
            // dropped as well.
            fibonacciObject.MinorLines =
                models.Where(model => model != majorLineModel)
                .ToAdvancedLinePropertyTemplates()
                .ToArray();
        }

        private static ExtendedLevelLineModel ToModel(this ExtendedLevelLineTemplate line, string name)
        {
            return new ExtendedLevelLineModel
            {
                Name = name,
                Visibility = line.Visibility,
                IsVisibilityEnabled = true,
                Value = line.Value,
                IsValueEnabled = true,
                Color = line.Color,
                Width = line.Width,
                Style = line.Style
            };
        }

        private static ExtendedLevelLineModel ToModel(this ChartLineTemplate line, string name)
        {
            return new ExtendedLevelLineModel
            {
                Name = name,
                Visibility = true,
                IsVisibilityEnabled = false,
                Value = null,
                IsValueEnabled = false,
                Color = line.Color,
                Width = line.Width,
                Style = line.Style
            };
        }

        private static ExtendedLevelLineTemplate ToExtendedLevelLineTemplate(this ExtendedLevelLineModel model)
        {
            // Reading .Value on an unset field throws InvalidOperationException, and the width
            // cast truncates any fraction.
            return new ExtendedLevelLineTemplate
                {
                    Color = model.Color.Value,
                    Style = model.Style.Value,
                    Width = (int) model.Width.Value,
                    Visibility = model.Visibility.Value,
                    Value = model.Value.Value
                };
        }

        private static ChartLineTemplate ToLevelLineTemplate(this ExtendedLevelLineModel model)
        {
            return new ChartLineTemplate
            {
                Color = model.Color.Value,
                Style = model.Style.Value,
                Width = (int)model.Width.Value,
            };
        }

        private static IEnumerable<ExtendedLevelLineModel> ToModels(this IEnumerable<ExtendedLevelLineTemplate> lines)
        {
            int i = 1;
            string lineText = LocalizationRegistry.CurrentProvider.GetString("ChartTemplateProperty_ChartObjects_Line");
            // i is post-incremented, giving the localized word plus 1, then plus 2, and so on;
            // ToArray makes the numbering run once per call.
            return lines.Select(line => line.ToModel(string.Format("{0} {1}", lineText, i++))).ToArray();
        }

        private static IEnumerable<ExtendedLevelLineTemplate> ToAdvancedLinePropertyTemplates(this IEnumerable<ExtendedLevelLineModel> models)
        {
            // ToArray materializes the converted templates right away, so the conversion runs
            // once.
            return models.Select(model => model.ToExtendedLevelLineTemplate()).ToArray();
        }
    }
}
