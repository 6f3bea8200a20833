using IxneDor.Interfaces.Localization;
using SolnoTix.UI.ViewModels.Properties.PropertyItems;

namespace GALVENO.UI.ViewModels.Properties.PropertyItems
{
	/// <summary>
	/// Group containing group of item groups
	/// </summary>
	public class ParentGroup : GroupBase<ItemGroup>
	{
		/// <summary>
		/// CTOR
		/// </summary>
		/// <param name="localizationRegistry">Localization service</param>
		/// <param name="nameKey">Group name</param>
		public ParentGroup(ILocalizationRegistry localizationRegistry, string nameKey)
			: base(localizationRegistry, nameKey)
		{
		}
	}
}
