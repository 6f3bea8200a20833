/*
 * Offers the two alert recurrency choices, Once and Always, as a selection item. Their localized
 * labels are fetched from the current provider each time Items is enumerated.
 */
using System;
using System.Collections.Generic;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;
using GALVENO.UI.ViewModels.Properties.PropertyItems;
using SolnoTix.Charts.Alerts;

namespace SolnoTix.UI.ViewModels.Properties.PropertyItems
{
	public class AlertRecurrencyPropertyItem : SelectionPropertyItemBase<AlertRecurrency?>
	{
		public AlertRecurrency? Example
		{
            // While Value is null, the getter returns the base NullValue instead. Writing just
            // sets Value, so reading back after storing null gives NullValue.
            get { return Value ?? NullValue; }
			set
			{
				Value = value;
			}
		}

		private const string OnceKey = "PropertyItem_AlertRecurrencys_Once";
		private const string AlwaysKey = "PropertyItem_AlertRecurrency_Always";

		public override IEnumerable<ItemModel<AlertRecurrency?>> Items
		{
			get
			{
                yield return new ItemModel<AlertRecurrency?>(
                    LocalizationRegistry.CurrentProvider.GetString(OnceKey), AlertRecurrency.Once);
                yield return new ItemModel<AlertRecurrency?>(
                    LocalizationRegistry.CurrentProvider.GetString(AlwaysKey), AlertRecurrency.Always);
            }
		}

		public AlertRecurrencyPropertyItem(ILocalizationRegistry localizationRegistry, Func<AlertRecurrency?> getter, Action<AlertRecurrency?> setter, string name)
            : base(localizationRegistry, getter, setter, name)
		{ }
	}
}
