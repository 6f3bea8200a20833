/*
 * Extends the balloon property builder with an editable placement setting. The placement enum item
 * comes first, followed by every item the base builder produces for the same template.
 */
using System.Collections.Generic;
using GALVENO.Services.Localization;
using IxneDor.Interfaces.Localization;
using SolnoTix.Charts.Templates.Implementation;
using SolnoTix.Charts.Templates.Interfaces;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;
using GALVENO.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.Trading
{
    public class BaloonExPropertyBuilder : BaloonPropertyBuilder
    {
        #region Fields

        /// <summary>
        /// Kept as the derived template type because the base builder stores the template only as
        /// BalloonTemplate, which has no Placement.
        /// </summary>
        private readonly BaloonTemplateEx _templateEx;

        #endregion

        #region Constructor

        /// <summary>
        /// Always passes true for showLineStyle, so extended balloons also get the line style
        /// editor from the base builder.
        /// </summary>
        public BaloonExPropertyBuilder(ILocalizationRegistry localizationRegistry, BaloonTemplateEx template, string subGroupKey)
            : base(localizationRegistry, template, subGroupKey, true)
        {
            _templateEx = template;
        }

        #endregion

        #region Protected methods

        protected override IEnumerable<ItemBase> BuildItems()
        {
            // Placement is yielded before all base items; the setter casts the chosen value back
            // to BalloonPlacement.
            yield return new EnumProperyItem(
                LocalizationRegistry,
                () => _templateEx.Placement,
                v => _templateEx.Placement = (BalloonPlacement)v,
                "ChartProperties_Baloon_Placement", GetModels<BalloonPlacement>());

            // Base items are yielded lazily, so they are created only when the caller enumerates
            // past the placement item.
            foreach (var item in base.BuildItems())
            {
                yield return item;
            }
        }

        #endregion
    }
}
