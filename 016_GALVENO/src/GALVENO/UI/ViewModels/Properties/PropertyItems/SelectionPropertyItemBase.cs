using System;
using IxneDor.Interfaces.Localization;

namespace GALVENO.UI.ViewModels.Properties.PropertyItems
{
	/// <summary>
	/// Base class for enum and selectable property items
	/// </summary>
	/// <typeparam name="T">Type of item</typeparam>
	public abstract class SelectionPropertyItemBase<T> : PropertyItem<T>, ISelectionPropertyItem
	{
		/// <summary>
		/// List of items
		/// </summary>
		public abstract System.Collections.Generic.IEnumerable<IxneDor.Core.ItemModel<T>> Items { get; }

		/// <summary>
		/// The null value is not passed on, so selection items always use default(T) as NullValue.
		/// </summary>
		protected SelectionPropertyItemBase(ILocalizationRegistry localizationRegistry,
			Func<T> getter,
			Action<T> setter,
			string name)
			: base(localizationRegistry, getter, setter, name)
		{
		}

		/// <summary>
		/// Used by items built without a localization registry, where the name is shown as given.
		/// </summary>
		protected SelectionPropertyItemBase(Func<T> getter,
			Action<T> setter,
			string name)
			: base(getter, setter, name)
		{
		}
	}
}
