using IxneDor.Interfaces.Localization;

namespace GALVENO.UI.ViewModels.Properties.PropertyItems
{
	/// <summary>
	/// Basic group containig <see cref="ItemBase"/> items.
	/// </summary>
	public class ItemGroup : GroupBase<ItemBase>
	{
		/// <summary>
		/// CTOR
		/// </summary>
		/// <param name="localizationRegistry">Localization service</param>
		/// <param name="nameKey">Group name resource key</param>
		public ItemGroup(ILocalizationRegistry localizationRegistry, string nameKey)
			: base(localizationRegistry, nameKey)
		{
		}
	}
}
