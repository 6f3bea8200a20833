/*
 * Builds the property items for a Fibonacci time extension template: a labels show/hide toggle,
 * followed by the level-line and font items from MultiLineObjectPropertyBuilder. Unlike the
 * horizontal linear builder, it adds no alert items.
 */
using IxneDor.Collections;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.Templates.Implementation.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using System.Collections.Generic;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartObjects
{
    public class FibonacciTimeExtensionPropertyBuilder : MultiLineObjectPropertyBuilder
    {
        private readonly FibonacciTimeExtensionTemplate _timeExtensionTemplate;

        protected override MultiLineObjectTemplate Template
        {
            // The base class reads level lines and the label font from this same template.
            get { return _timeExtensionTemplate; }
        }

        public FibonacciTimeExtensionPropertyBuilder(ILocalizationRegistry localizationRegistry,
            FibonacciTimeExtensionTemplate template,
            string subgroupKey)
            : base(localizationRegistry, subgroupKey)
        {
            _timeExtensionTemplate = template;
        }

        protected override IEnumerable<ItemBase> BuildItems()
        {
            // A null value from the editor turns labels off, because GetValueOrDefault yields
            // false.
            var items = new ItemBase[]
            {
                new ShowHidePropertyItem(LocalizationRegistry, 
                    () => _timeExtensionTemplate.IsLabelsVisible,
                    value => _timeExtensionTemplate.IsLabelsVisible = value.GetValueOrDefault(), 
                    "ChartPropertiesConstants_ChartObjects_Labels")
            };
            return new[]
            {
                items,
                base.BuildItems(),
            }.Concat();
        }
    }
}
