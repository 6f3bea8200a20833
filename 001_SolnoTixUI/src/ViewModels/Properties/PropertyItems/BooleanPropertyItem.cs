/*
 * A selection property item over a nullable bool that offers two localized choices, true and
 * false, with label keys supplied by subclasses.
 */
namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
    using System;
    using System.Collections.Generic;

    using IxneDor.Core;
    using GALVENO.Services.Localization;
    using IxneDor.Interfaces.Localization;

    public abstract class BooleanPropertyItem : SelectionPropertyItemBase<bool?>
    {
        protected abstract string TrueItemKey { get; }
        protected abstract string FalseItemKey { get; }

        public override IEnumerable<ItemModel<bool?>> Items
        {
            get
            {
                // The items are rebuilt on every enumeration, so their labels follow the
                // localization provider current at that moment.
                yield return new ItemModel<bool?>(this.LocalizationRegistry.CurrentProvider.GetString(this.TrueItemKey, false), true);
                yield return new ItemModel<bool?>(this.LocalizationRegistry.CurrentProvider.GetString(this.FalseItemKey, false), false);
            }
        }

        /// <summary>
        /// Returns NullValue in place of a null Value. Because this constructor passes none,
        /// NullValue stays default(bool?), which is null, unless it is set later.
        /// </summary>
        public bool? Example
        {
            get
            {
                var value = this.Value;
                if (value == null)
                {
                    return this.NullValue;
                }
                return value.GetValueOrDefault();
            }
            set { this.Value = value; }
        }

        protected BooleanPropertyItem(ILocalizationRegistry localizationRegistry, Func<bool?> getter, Action<bool?> setter, string name)
            : base(localizationRegistry, getter, setter, name)
        {
        }
    }
}
