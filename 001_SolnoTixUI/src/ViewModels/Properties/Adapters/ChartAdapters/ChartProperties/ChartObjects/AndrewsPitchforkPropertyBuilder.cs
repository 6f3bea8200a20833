/*
 * Adds a labels show/hide toggle to the multi-line object items that
 * MultiLineObjectPropertyBuilder builds, and exposes the Andrews pitchfork template to that base
 * through the Template override.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartObjects
{
    using System.Collections.Generic;

    using IxneDor.Collections;
    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.ViewModels.Properties;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;

    using SolnoTix.Charts.Templates.Implementation.ChartObjects;
    using SolnoTix.UI.ViewModels.Properties.PropertyItems;

    public class AndrewsPitchforkPropertyBuilder : MultiLineObjectPropertyBuilder
    {
        private readonly AndrewsPitchforkTemplate _andrewsPitchforkTemplate;

        /// <summary>
        /// Returns null until this class's constructor body has assigned the field, because the
        /// base constructor runs first.
        /// </summary>
        protected override MultiLineObjectTemplate Template
        {
            get
            {
                return this._andrewsPitchforkTemplate;
            }
        }

        public AndrewsPitchforkPropertyBuilder(ILocalizationRegistry localizationRegistry, AndrewsPitchforkTemplate template, string subgroupKey, string levelLinesKey)
            : base(localizationRegistry, subgroupKey, levelLinesKey)
        {
            this._andrewsPitchforkTemplate = template;
        }

        /// <summary>
        /// The toggle is the first argument to Concat, ahead of the base items. A null from the
        /// editor becomes false through GetValueOrDefault, which hides the labels.
        /// </summary>
        protected override IEnumerable<ItemBase> BuildItems()
        {
            ItemBase[] self =
                {
                    new ShowHidePropertyItem(
                        this.LocalizationRegistry,
                        () => this._andrewsPitchforkTemplate.IsLabelsVisible,
                        value => this._andrewsPitchforkTemplate.IsLabelsVisible = value.GetValueOrDefault(),
                        "ChartPropertiesConstants_ChartObjects_Labels")
                };
            return ArrayExtension.Concat(self, base.BuildItems());
        }
    }
}
