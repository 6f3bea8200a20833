/*
 * Offers the system's time zones as selectable items, showing each display name and storing its
 * Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;

namespace GALVENO.UI.ViewModels.Properties.PropertyItems
{
	/// <summary>
	/// Item representing time zone property.
	/// </summary>
	public class TimeZonePropertyItem : SelectionPropertyItemBase<string>
	{
		/// <summary>
		/// List of the items.
		/// </summary>
		public override IEnumerable<ItemModel<string>> Items
		{
			// The zone list is rebuilt on every read of Items.
			get { return TimeZoneInfo.GetSystemTimeZones().Select(ToItemModel).ToList(); }
		}

		public TimeZonePropertyItem(ILocalizationRegistry localizationRegistry,
			Func<string> getter,
			Action<string> setter,
			string name)
			: base(localizationRegistry, getter, setter, name)
		{
		}

		private ItemModel<string> ToItemModel(TimeZoneInfo info)
		{
			// The label is the display name passed through GetLtrMarkedString; the stored value is
			// the zone Id.
			return new ItemModel<string>(LocalizationRegistry.CurrentProvider.GetLtrMarkedString(info.DisplayName), info.Id);
		}
	}
}
