using System;
using IxneDor.Core;
using IxneDor.Interfaces.Localization;

namespace GALVENO.UI.ViewModels.Properties.PropertyItems
{
	/// <summary>
	/// Item representing bool or <see cref="Nullable{Boolean}"/> property item with Yes / No items.
	/// </summary>
	public class YesNoPropertyItem : BooleanPropertyItem
	{
		/// <summary>
		/// Yes.
		/// </summary>
		private const string YesKey = "PropertyItem_Yes";

		/// <summary>
		/// No.
		/// </summary>
		private const string NoKey = "PropertyItem_No";

		/// <summary>
		/// CTOR
		/// </summary>
		/// <param name="localizationRegistry">Localization service</param>
		/// <param name="getter"></param>
		/// <param name="setter"></param>
		/// <param name="name"></param>
		public YesNoPropertyItem(ILocalizationRegistry localizationRegistry,
			Func<bool?> getter,
			Action<bool?> setter,
			string name)
			: base(localizationRegistry, getter, setter, name)
		{
		}

		/// <summary>
		/// Labels come from the localization keys PropertyItem_Yes and PropertyItem_No.
		/// </summary>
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
