/*
 * Extends the balloon property builder with a placement choice for BalloonTemplateEx. The
 * placement item comes first, followed by every item the base balloon builder yields. The same
 * template object goes to the base constructor and is also kept with its extended type, so
 * Placement can be read and written.
 */
namespace SolnoTix.UI.ViewModels.Properties.Adapters.ChartAdapters.ChartProperties.Trading
{
    using System.Collections.Generic;

    using IxneDor.Interfaces.Localization;
    using GALVENO.UI.ViewModels.Properties.PropertyItems;
    using Charts.Templates.Implementation;
    using Charts.Templates.Interfaces;
    using PropertyItems;

    public class BalloonExPropertyBuilder
        : BalloonPropertyBuilder
    {
        #region constants

        internal const string BaloonPlacementKey = "ChartProperties_Baloon_Placement";

        #endregion constants

        private readonly BalloonTemplateEx _templateEx;

        public BalloonExPropertyBuilder(ILocalizationRegistry localizationRegistry, BalloonTemplateEx template, string subgroupKey)
            : base(localizationRegistry, template, subgroupKey, true)
        {
            _templateEx = template;
        }

        protected override IEnumerable<ItemBase> BuildItems()
        {

            // The setter casts the item's value back to BalloonPlacement, and the offered values
            // are the models made for that enum type.
            yield return new EnumPropertyItem(LocalizationRegistry,
                                              () => _templateEx.Placement,
                                              value => _templateEx.Placement = (BalloonPlacement)value,
                                              BaloonPlacementKey,
                                              GetModels<BalloonPlacement>());

            // Passing base items through one by one keeps this an iterator, so nothing, placement
            // included, is built until the result is enumerated.
            foreach (var item in base.BuildItems())
            {
                yield return item;
            }

        }
    }
}
