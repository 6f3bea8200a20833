using System;
using IxneDor.Interfaces.Localization;

namespace GALVENO.UI.ViewModels.Properties.PropertyItems
{
	/// <summary>
	/// Text property item containing a single line
	/// </summary>
	public class SingleLineTextPropertyItem : PropertyItem<string>
	{
		/// <summary>
		/// CTOR
		/// </summary>
		public SingleLineTextPropertyItem(ILocalizationRegistry localizationRegistry,
			Func<string> getter,
			Action<string> setter,
			string name)
			: base(localizationRegistry, getter, setter, name)
		{
		}
	}
}
