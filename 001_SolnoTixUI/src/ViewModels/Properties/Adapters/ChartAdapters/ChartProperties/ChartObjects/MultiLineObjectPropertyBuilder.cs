using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.Templates.Implementation.ChartObjects;
using SolnoTix.UI.ViewModels.Properties.Helpers;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using System.Collections.Generic;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.ChartObjects
{
    /// <summary>
    /// Shared base for builders of multi-level objects. It supplies a level-lines editor and a
    /// label-font editor for whatever template the subclass returns.
    /// </summary>
    public abstract class MultiLineObjectPropertyBuilder : ChartObjectsPropertyBuilderBase
    {
        private readonly string _levelLinesKey;

        /// <summary>
        /// Read inside each getter and setter lambda, so the subclass must have its template field
        /// set before those lambdas run.
        /// </summary>
        protected abstract MultiLineObjectTemplate Template { get; }


        /// <summary>
        /// Uses the percentage text key as the level-lines caption when a subclass gives none.
        /// </summary>
        protected MultiLineObjectPropertyBuilder(ILocalizationRegistry localizationRegistry,
            string subgroupKey)
            : this(localizationRegistry, subgroupKey, "ChartPropertiesConstants_ChartObjects_Percentage") { }

        protected MultiLineObjectPropertyBuilder(ILocalizationRegistry localizationRegistry,
            string subgroupKey, string levelLinesKey)
            : base(localizationRegistry)
        {
            // The subgroup key is fixed for the builder's lifetime, since the property has no
            // setter.
            SubgroupKey = subgroupKey;
            _levelLinesKey = levelLinesKey;
        }


        protected override IEnumerable<ItemBase> BuildItems()
        {
            // The level-line item converts the template's levels to models with ToModels and
            // writes edits back with FromModels. The font item converts through ModelHelper in
            // both directions.
            var items = new ItemBase[]
            {
                new LevelLinesItem(LocalizationRegistry,
                    () => Template.ToModels(),
                    value => Template.FromModels(value), _levelLinesKey),
                new FontPropertyItem(LocalizationRegistry, 
                    () => ModelHelper.ToFontModel(Template.LabelFont), 
                    value => Template.LabelFont = ModelHelper.ToFontTemplate(value), 
                    "ChartPropertiesConstants_Common_Font")
            };
            return items;
        }


        protected override string SubgroupKey { get; }
    }
}
