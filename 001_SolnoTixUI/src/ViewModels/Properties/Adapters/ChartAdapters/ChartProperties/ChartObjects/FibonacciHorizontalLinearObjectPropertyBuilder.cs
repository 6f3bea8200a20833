/*
 * Builds the property-editor items for a Fibonacci horizontal linear object template. Alert items
 * come first, then three line-extending choices (price labels, percent labels, lines), then the
 * level-line and font items from MultiLineObjectPropertyBuilder. Each item reads and writes the
 * template held in the field through getter and setter lambdas, so an edit changes that template
 * instance directly.
 */
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.ChartObjects.Implementations.Enums;
using SolnoTix.Charts.Templates.Implementation.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using System.Collections.Generic;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartObjects
{
    public class FibonacciHorizontalLinearObjectPropertyBuilder : MultiLineObjectPropertyBuilder
    {
        private readonly FibonacciHorizontalLinearObjectTemplate _linearObjectTemplate;

        /// <summary>
        /// Gives the base class this same template, so its level-line and font items edit the
        /// object these items edit.
        /// </summary>
        protected override MultiLineObjectTemplate Template
        {
            get { return _linearObjectTemplate; }
        }

        public FibonacciHorizontalLinearObjectPropertyBuilder(ILocalizationRegistry localizationRegistry,
            FibonacciHorizontalLinearObjectTemplate template,
            string subgroupKey)
            : base(localizationRegistry, subgroupKey)
        {
            _linearObjectTemplate = template;
        }

        protected override IEnumerable<ItemBase> BuildItems()
        {
            // Each setter uses GetValueOrDefault, so a null from the editor writes the enum's
            // default value instead of keeping the current one.
            var items = new ItemBase[]
            {
                new LineExtendingsPropertyItem(LocalizationRegistry,
                    () => _linearObjectTemplate.PricesExtending,
                    value => _linearObjectTemplate.PricesExtending = value.GetValueOrDefault(),
                    "ChartPropertiesConstants_ChartObjects_ShowPriceLabels"),
                new LineExtendingsPropertyItem(LocalizationRegistry,
                    () => _linearObjectTemplate.PercentsExtending,
                    value => _linearObjectTemplate.PercentsExtending = value.GetValueOrDefault(),
                    "ChartPropertiesConstants_ChartObjects_ShowPercentLabels"),
                new LineExtendingsPropertyItem(LocalizationRegistry,
                    () => _linearObjectTemplate.LinesExtending,
                    value => _linearObjectTemplate.LinesExtending = value.GetValueOrDefault(),
                    "ChartPropertiesConstants_ChartObjects_LinesExtending")
            };

            // Concat joins the three groups in sequence, so alert items lead and the base items
            // come last.
            return new[]
           {
                BuildAlertItems(_linearObjectTemplate),
                items,
                base.BuildItems()
           }.Concat();
        }
    }
}
