using System;
using System.Collections.Generic;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;

namespace GALVENO.UI.ViewModels.Properties.PropertyItems
{
	/// <summary>
	/// Item representing bool or <see cref="Nullable{Boolean}"/> property item.
	/// </summary>
	public abstract class BooleanPropertyItem : SelectionPropertyItemBase<bool?>
	{
		/// <summary>
		/// Name resource name of the True item.
		/// </summary>
		protected abstract string TrueItemKey { get; }

		/// <summary>
		/// Name resource name of the False item.
		/// </summary>
		protected abstract string FalseItemKey { get; }

		/// <summary>
		/// List of the items.
		/// </summary>
		public override IEnumerable<ItemModel<bool?>> Items
		{
			get
			{
				// The Items list is rebuilt on each read, so the labels follow the current
				// localization provider.
				yield return new ItemModel<bool?>(LocalizationRegistry.CurrentProvider.GetString(TrueItemKey), true);
				yield return new ItemModel<bool?>(LocalizationRegistry.CurrentProvider.GetString(FalseItemKey), false);
			}
		}

		/// <summary>
		/// Used by the commands.
		/// </summary>
		public Boolean? Example
		{
			get
			{
				var baseBool = Value;
				// A null value is shown as NullValue, which for bool? defaults to null unless it
				// is set.
				return baseBool == null ? NullValue : baseBool;
			}

			set { Value = value; }
		}

		protected BooleanPropertyItem(ILocalizationRegistry localizationRegistry,
			Func<bool?> getter,
			Action<bool?> setter,
			string name)
			: base(localizationRegistry, getter, setter, name)
		{
		}
	}
}
