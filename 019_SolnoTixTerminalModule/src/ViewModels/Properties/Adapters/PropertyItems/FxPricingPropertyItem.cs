/*
 * Two-choice item for FX price layout: a true value is labelled by the one-line pricing key and
 * false by the two-line key. The class only supplies these two label keys. Reading and writing the
 * bool? value goes through the getter and setter handed to the BooleanPropertyItem base.
 */
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using System;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace SolnoTix.TerminalModule.ViewModels.Properties.Adapters.PropertyItems
{
    public class FxPricingPropertyItem : BooleanPropertyItem
    {
        #region Constants

        private const string OneLineFxPricingKey = "GlobalSettingsProperty_FxPricing_OneLine";
        private const string TwoLineFxPricingKey = "GlobalSettingsProperty_FxPricing_TwoLines";

        #endregion

        #region Overrides

        protected override string TrueItemKey => OneLineFxPricingKey;
        protected override string FalseItemKey => TwoLineFxPricingKey;

        #endregion

        #region Constructors

        public FxPricingPropertyItem(ILocalizationRegistry localizationRegistry, Func<bool?> getter, Action<bool?> setter, string name)
            : base(localizationRegistry, getter, setter, name)
        {
        }

        #endregion
    }
}
