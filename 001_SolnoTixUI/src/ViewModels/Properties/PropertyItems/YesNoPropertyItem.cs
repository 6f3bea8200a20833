/*
 * A boolean property item whose two choices take their labels from the YesKey and NoKey
 * localization keys. The base Items sequence maps the first to true and the second to false.
 */
namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    using System;

    using IxneDor.Core;
    using GALVENO.Services.Localization;
    using IxneDor.Interfaces.Localization;

    public class YesNoPropertyItem : BooleanPropertyItem
    {
        private const string YesKey = "PropertyItem_Yes";
        private const string NoKey = "PropertyItem_No";

        public YesNoPropertyItem(ILocalizationRegistry localizationRegistry, Func<bool?> getter, Action<bool?> setter, string name) : base(localizationRegistry, getter, setter, name)
        {
        }

        protected override string TrueItemKey
        {
            get { return YesKey; }
        }

        protected override string FalseItemKey
        {
            get { return NoKey; }
        }
    }
}
