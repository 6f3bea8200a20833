/*
 * Builds the subgroup for one chart layer type, holding a show/hide item bound to whether that
 * layer is in the template's VisibleLayers collection. The getter checks membership on every read,
 * and the setter adds or removes only that layer, so several builders can share one template, each
 * editing its own layer.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties
{
    using System.Collections.Generic;
    using System.Linq;

    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;
    using Charts.Enums;
    using Adapters.PropertyBuilders;
    using PropertyItems;
    using Charts.Templates.Interfaces;

    public class LayerPropertyBuilder : SubGroupPropertyBuilderBase
    {
        #region constants

        internal const string VisibilityKey = "Text_Visibility";

        /// <summary>
        /// Prefixed to the layer type to form a per-layer subgroup localization key.
        /// </summary>
        internal const string SubGroupPrefix = "ChartLayerType_";

        internal const string GroupKeyValue = "ChartTemplateProperty_Layers";

        #endregion constants

        private readonly IChartTemplate _template;

        private readonly ChartLayerType _chartLayerType;

        public LayerPropertyBuilder(ILocalizationRegistry localizationRegistry, IChartTemplate template, ChartLayerType chartLayerType)
            : base(localizationRegistry)
        {
            _template = template;
            _chartLayerType = chartLayerType;
        }

        protected override string GroupKey
        {
            get { return GroupKeyValue; }
        }

        protected override string SubgroupKey
        {
            // string.Format writes the enum value's name, or its number if the value has no name,
            // so a value named X gives the key ChartLayerType_X.
            get { return string.Format("{0}{1}", SubGroupPrefix, _chartLayerType); }
        }

        protected override IEnumerable<ItemBase> BuildItems()
        {
            // The lambdas capture the template, so the item reflects later changes to
            // VisibleLayers. A null value from the item becomes false through GetValueOrDefault
            // and hides the layer.
            yield return
                 new ShowHidePropertyItem(LocalizationRegistry,
                                          () => _template.VisibleLayers.Contains(_chartLayerType),
                                          e => SetVisibility(e.GetValueOrDefault(), _chartLayerType),
                                          VisibilityKey);
        }

        /// <summary>
        /// Checks membership first, so a listed layer is not added a second time and an absent
        /// layer is not removed.
        /// </summary>
        private void SetVisibility(bool isVisible, ChartLayerType layer)
        {
            var isListed = _template.VisibleLayers.Contains(layer);
            if (isVisible)
            {
                if (isListed == false)
                {
                    _template.VisibleLayers.Add(layer);
                }
            }
            else
            {
                if (isListed)
                {
                    _template.VisibleLayers.Remove(layer);
                }
            }
        }
    }
}
